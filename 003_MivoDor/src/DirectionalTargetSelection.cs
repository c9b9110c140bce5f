/*
 * Picks the next target combatant on screen from directional axis input, moving through a list of
 * available combatants like a cursor. Select reads both axes and starts from the current target's
 * screen position, or from the screen centre when there is none. It asks Find for the nearest
 * combatant lying in the pressed direction, and if none is found and loop is on, it moves the
 * origin to the opposite screen edge and searches once more. A successful pick arms a timeout that
 * HasInput and Select both respect, and that timeout is the only state kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace MivoDor
{
    /// <summary>
    /// Directional target selection.
    /// </summary>
    public class DirectionalTargetSelection : BaseData
    {
        /// <summary>
        /// Allow both axis,
        /// </summary>
        [ORKEditorHelp("Allow Both", "Horizontal and vertical input can be used at the same time." +
            "\nE.g. using up and left together will limit selection to targets that are above and left of the target (in screen space).", "")]
        public bool allowBoth = true;

        /// <summary>
        /// Loop the selection.
        /// </summary>
        [ORKEditorHelp("Loop", "Loop the target selection and search from the other side of the screen when no target is found in a direction.", "")]
        public bool loop = true;

        /// <summary>
        /// The selection timeout.
        /// </summary>
        [ORKEditorHelp("Selection Timeout (s)", "The time in seconds between allowing 2 target selections.", "")]
        [ORKEditorLimit(0.0f)]
        public float selectionTimeout = 0;

        /// <summary>
        /// The horizontal settings.
        /// </summary>
        [ORKEditorInfo(separator = true, labelText = "Horizontal Input")]
        public AxisControl horizontalInput = new AxisControl();

        /// <summary>
        /// The vertical settings.
        /// </summary>
        [ORKEditorInfo(separator = true, labelText = "Vertical Input")]
        public AxisControl verticalInput = new AxisControl();

        /// <summary>
        /// Timeout.
        /// </summary>
        protected float timeout = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.DirectionalTargetSelection"/> class.
        /// </summary>
        public DirectionalTargetSelection()
        {
            
        }

        /// <summary>
        /// Gets wether there is input.
        /// </summary>
        /// <returns><c>true</c>, if input was found, <c>false</c> otherwise.</returns>
        public virtual bool HasInput()
        {
            // timeout starts at -1, so input is accepted from the first call. After a pick, input
            // is blocked until selectionTimeout seconds of real time have passed, whatever the
            // time scale.
            return this.timeout <= Time.realtimeSinceStartup &&
                (this.horizontalInput.HasInput() || this.verticalInput.HasInput());
        }

        /// <summary>
        /// Gets one combatant.
        /// </summary>
        /// <returns>The combatants.</returns>
        /// <param name="current">Current selected combatant.</param>
        /// <param name="available">Available combatants.</param>
        /// <param name="found">Found combatant.</param>
        public virtual bool Select(Combatant current, List<Combatant> available, out Combatant found)
        {
            // found must be assigned on every path. It stays null while the timeout is active,
            // when the current target has lost its game object, or when no axis is pressed.
            found = null;
            // A current combatant without a game object cannot give an origin position, so the
            // whole selection is skipped instead of falling back to the screen centre.
            if (this.timeout <= Time.realtimeSinceStartup && (current == null || current.GameObject != null))
            {
                // Only the sign of each axis value is used below; its size has no effect on which
                // target is chosen.
                float horizontal = this.horizontalInput.GetAxis(false);
                float vertical = this.verticalInput.GetAxis(false);
                if (horizontal != 0 || vertical != 0)
                {
                    Vector3 vector = current != null ? VectorHelper.WorldToScreenPosition(current.GameObject.transform.position, true) : 
                        VectorHelper.GetScreenCenter();
                    // Find returns false when no candidate lies in the pressed direction. Only
                    // then, and only with loop enabled, is a second search run from the opposite
                    // edge.
                    if (this.Find(horizontal, vertical, vector, current, available,
                        out found) == false && this.loop)
                    {
                        // Moving the origin to the far edge makes candidates on the other side
                        // qualify again. For example, pressing left from x = 50 with nothing
                        // further left restarts at x = Screen.width and picks the target nearest
                        // to that edge.
                        if (horizontal < 0) vector.x = Screen.width;
                        else if (horizontal > 0) vector.x = 0;
                        // Find treats vertical < 0 as looking for a larger y, so that wrap starts
                        // from y = 0, and vertical > 0 starts from y = Screen.height. An axis left
                        // at zero keeps its coordinate.
                        if (vertical < 0) vector.y = 0;
                        else if (vertical > 0) vector.y = Screen.height;
                        this.Find(horizontal, vertical, vector, current, available,
                            out found);
                    }
                }
                // The timeout is armed only on success. For example, selectionTimeout 0.25 at real
                // time 10 blocks HasInput and Select until 10.25, while a failed search can be
                // retried at once.
                if (found != null) this.timeout = Time.realtimeSinceStartup + this.selectionTimeout;
            }
            return found != null;
        }

        /// <summary>
        /// Scans every candidate once and keeps the nearest one that lies strictly in the pressed
        /// direction. Horizontal input takes precedence and vertical only narrows it when allowBoth
        /// is set; vertical alone is used only when horizontal is zero.
        /// </summary>
        protected virtual bool Find(float horizontal, float vertical, Vector3 screenPosition, Combatant current,
            List<Combatant> available, out Combatant found)
        {
            found = null;
            // Starting at infinity lets the first qualifying candidate always be taken. Later ones
            // must be strictly closer, so the earliest in the list wins a tie.
            float minimum = float.PositiveInfinity;
            for (int n = 0; n < available.Count; n++)
            {
                // The current target is excluded so that a pick always moves the cursor, and
                // combatants without a game object have no position to compare.
                if (available[n] != null && available[n] != current && available[n].GameObject != null)
                {
                    Vector3 checkPosition = VectorHelper.WorldToScreenPosition(
                        available[n].GameObject.transform.position, true);
                    // check horizontal
                    if (horizontal < 0)
                    {
                        // The comparison is strict, so candidates in the same column are excluded.
                        // For example, origin x 100 accepts x 99.9 for left but not x 100.
                        if (checkPosition.x < screenPosition.x)
                        {
                            // With allowBoth, a pressed vertical axis adds a second half-plane
                            // test, leaving only targets in that diagonal quadrant. Without
                            // allowBoth, the vertical value is ignored here.
                            if (this.allowBoth && vertical < 0)
                            {
                                if (screenPosition.y < checkPosition.y)
                                {
                                    float distance = Vector3.Distance(screenPosition, checkPosition);
                                    if (distance < minimum)
                                    {
                                        minimum = distance;
                                        found = available[n];
                                    }
                                }
                            }
                            else if (this.allowBoth && vertical > 0)
                            {
                                if (checkPosition.y < screenPosition.y)
                                {
                                    float distance = Vector3.Distance(screenPosition, checkPosition);
                                    if (distance < minimum)
                                    {
                                        minimum = distance;
                                        found = available[n];
                                    }
                                }
                            }
                            else
                            {
                                // Example with equal z: the origin is (100, 100) and only left is
                                // pressed. A at (50, 100) is 50 away, B at (80, 300) is about 201
                                // away, and C at (150, 100) lies to the right and is skipped, so A
                                // is chosen.
                                float distance = Vector3.Distance(screenPosition, checkPosition);
                                if (distance < minimum)
                                {
                                    minimum = distance;
                                    found = available[n];
                                }
                            }
                        }
                    }
                    else if (horizontal > 0)
                    {
                        // This mirrors the left branch: candidates must have a larger x than the
                        // origin, with the same optional vertical narrowing.
                        if (screenPosition.x < checkPosition.x)
                        {
                            if (this.allowBoth && vertical < 0)
                            {
                                if (screenPosition.y < checkPosition.y)
                                {
                                    float distance = Vector3.Distance(screenPosition, checkPosition);
                                    if (distance < minimum)
                                    {
                                        minimum = distance;
                                        found = available[n];
                                    }
                                }
                            }
                            else if (this.allowBoth && vertical > 0)
                            {
                                if(checkPosition.y < screenPosition.y)
                                {
                                    float distance = Vector3.Distance(screenPosition, checkPosition);
                                    if (distance < minimum)
                                    {
                                        minimum = distance;
                                        found = available[n];
                                    }
                                }
                            }
                            else
                            {
                                float distance = Vector3.Distance(screenPosition, checkPosition);
                                if (distance < minimum)
                                {
                                    minimum = distance;
                                    found = available[n];
                                }
                            }
                        }
                    }
                    // check vertical
                    else if (vertical < 0)
                    {
                        // Reached only when horizontal is zero. Pure vertical input tests y alone
                        // for the half-plane, while the distance still uses the full position.
                        if (screenPosition.y < checkPosition.y)
                        {
                            float distance = Vector3.Distance(screenPosition, checkPosition);
                            if (distance < minimum)
                            {
                                minimum = distance;
                                found = available[n];
                            }
                        }
                    }
                    // check vertical
                    else if (vertical > 0)
                    {
                        // Opposite of the branch above: here a smaller y than the origin is
                        // required.
                        if (checkPosition.y < screenPosition.y)
                        {
                            float distance = Vector3.Distance(screenPosition, checkPosition);
                            if (distance < minimum)
                            {
                                minimum = distance;
                                found = available[n];
                            }
                        }
                    }
                }
            }
            // Select uses this result to decide whether to wrap to the far edge and search again.
            return found != null;
        }
    }
}
