/*
 * Positions a display image relative to a chosen corner of a GUI box, either drawn directly
 * through ShowRelative or created as a UI object through CreateRelative. ShowRelative offsets the
 * drawing by the anchor point of the given rect. CreateRelative rebuilds the box rect from its
 * bounds, base offset and anchor, then turns the chosen corner into coordinates local to that rect
 * before creating the label. When isRelative is off, ShowRelative draws without an offset.
 */
using MivoDor;
using MivoDor.UI;
using UnityEngine;

namespace MivoDor.UI
{
    /// <summary>
    /// ORK framework display image data.
    /// </summary>
    public class RelativeImage : DisplayImage
    {
        [ORKEditorHelp("Relative Position",
            "The image will be placed relative to the GUI box position.\n" +
            "X=0, Y=0 will be at the upper left corner of the GUI box.", "")]
        public bool isRelative = true;

        [ORKEditorHelp("Relative To",
            "Select the the corner of the GUI box the image's position will be relative to.", "")]
        [ORKEditorLayout("isRelative", true, endCheckGroup = true)]
        public TextAnchor relativeTo = TextAnchor.UpperLeft;


        public RelativeImage() : base()
        {
        }

        /// <summary>
        /// Displays the image relative to the window rect.
        /// </summary>
        /// <param name="windowRect">The rect of the window.</param>
        public void ShowRelative(Rect windowRect)
        {
            if(this.isRelative)
            {
                // GetRectAnchor gives the point of windowRect at relativeTo, and that point
                // becomes the draw offset.
                Vector2 relPosition = GUIHelper.GetRectAnchor(windowRect, this.relativeTo);
                this.Show(relPosition.x, relPosition.y);
            }
            else
            {
                this.Show();
            }
        }

        /// <summary>
        /// Creates an image relative to the window rect.
        /// </summary>
        /// <returns>Returns the created GUI image anchor.</returns>
        public GameObject CreateRelative(GUIBox box, int siblingOffset)
        {
            // The box bounds are shifted by the base offset and adjusted for the box anchor before
            // any corner is taken.
            Rect windowRect = box.bounds;
            windowRect.x += box.BaseOffset.x;
            windowRect.y += box.BaseOffset.y;
            GUIHelper.GetRectAnchor(ref windowRect, -windowRect.width, -windowRect.height, box.Settings.boxAnchor);

            Vector2 relPosition = this.isRelative 
                ? GUIHelper.GetRectAnchor(windowRect, this.relativeTo)
                : Vector2.zero;
            // Subtracting the rect origin makes the point local to the box; for example, a corner
            // at (300, 120) on a rect starting at (100, 100) gives (200, 20). With isRelative off,
            // the result is the negative of the rect origin.
            relPosition.x -= windowRect.x;
            relPosition.y -= windowRect.y;
            ImageLabel imagelabel = this.Create(relPosition.x, relPosition.y);
            if(imagelabel != null)
            {
                imagelabel.CreateObject(box, box.uiComponent.gameObject, false, true);
                if(imagelabel.rectTransform != null)
                {
                    // The image is placed at the box's sibling index plus siblingOffset, so the
                    // sign of the offset decides whether it comes before or after the box in the
                    // hierarchy.
                    imagelabel.rectTransform.transform.SetSiblingIndex(
                        box.gameObject.transform.GetSiblingIndex() + siblingOffset);
                    return imagelabel.rectTransform.gameObject;
                }
            }
            // Returns null when Create returns nothing or the label has no RectTransform.
            return null;
        }
    }
}
