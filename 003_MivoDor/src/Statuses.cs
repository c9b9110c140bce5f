/*
 * Holds two status-value helpers. AbsorbStatusValue turns a share of a status change into a change
 * on the same or another status value of the combatant, optionally absorbing only positive
 * changes. StatusValueFader extends a float fader for experience-style values whose (min, max)
 * range can change while fading. It queues the ranges it passes through, stretches the fade end
 * across them, and drops a range once the faded value passes its limit. Ranges are tracked only
 * when isExp is set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;

namespace MivoDor
{
    public class AbsorbStatusValue : BaseData
    {
        [ORKEditorHelp("Only Positive", "Only positive damage will be absorbed, i.e. only real damage (not healing).", "")]
        public bool onlyPositive = false;
        [ORKEditorHelp("Percent", "The percent of the damage that will be absorbed.", "")]
        public float percent = 0;
        [ORKEditorHelp("To Other Status Value", "Absorb the damage into a different status value.", "")]
        public bool toOther = false;
        [ORKEditorHelp("Other Status Value", "Select the status value that will absorb the damage.", ""),
            ORKEditorInfo(ORKDataType.StatusValue, indent = true),
            ORKEditorLayout("toOther", true, endCheckGroup = true)]
        public int otherStatusID = 0;

        public override void SetData(DataObject data)
        {
            base.SetData(data);
            // The 'absorbPositive' and 'absorbePercent' keys are read only when a boolean
            // 'absorbPositive' entry exists, after the base data has been set.
            if (data.Contains<bool>("absorbPositive"))
            {
                data.Get("absorbPositive", ref this.onlyPositive);
                data.Get("absorbePercent", ref this.percent);
            }
        }

        public bool CanAbsorb(int change)
        {
            // Zero is never absorbed; with onlyPositive only changes above zero qualify.
            return change != 0 && (!this.onlyPositive || change>0);
        }

        public void Absorb(Combatant combatant, int statusID, int change, bool isCritical, bool ignoreBarrier, bool showFlyingText, bool showConsole, StatusValueChangeSource changeSource)
        {
            // Worked example: change 45 with percent 50 gives 22.5, which the int cast truncates
            // to 22; change -45 gives -22.
            float a = change * this.percent;
            a /= 100.0f;
            combatant.Status[this.toOther ? this.otherStatusID : statusID].AddValueAccess((int)a, isCritical, true, false, ignoreBarrier, showFlyingText, showConsole, changeSource);
        }
    }

    public class StatusValueFader : FloatFader
    {
        /// <summary>
        /// Queue of (min, max) ranges in the order they were reached; the first entry is the range
        /// currently being faded through. Null when isExp is false.
        /// </summary>
        protected List<KeyValuePair<int, int>> minMaxValues = null;

        protected bool isExp = false;
        protected bool expFromMin = false;

        public StatusValueFader(EaseType interpolation, float time, bool isExp, bool expFromMin) : base(interpolation, time)
        {
            this.isExp = isExp;
            this.expFromMin = expFromMin;
            if (this.isExp)
            {
                this.minMaxValues = new List<KeyValuePair<int, int>>();
            }
        }

        public virtual void AddMinMax(int min, int max)
        {
            // Consecutive duplicates are skipped, so adding the same range twice in a row keeps
            // one entry.
            if (this.isExp && (this.minMaxValues.Count == 0 || this.minMaxValues[this.minMaxValues.Count-1].Key != min || this.minMaxValues[this.minMaxValues.Count - 1].Value != max))
            {
                this.minMaxValues.Add(new KeyValuePair<int, int>(min, max));
            }
        }

        public virtual bool HasMinMax
        {
            get
            {
                return this.isExp && this.minMaxValues.Count > 0;
            }
        }

        public virtual int MinValue
        {
            get
            {
                // With isExp this reads the first range, so it needs HasMinMax to be true; without
                // isExp it returns 0.
                return this.isExp ? this.minMaxValues[0].Key : 0;
            }
        }

        public virtual int MaxValue
        {
            get
            {
                return this.isExp ? this.minMaxValues[0].Value : 0;
            }
        }

        public virtual void Start(float start, float end, int min, int max)
        {
            // Retargets a running fade: this applies only while fading with expFromMin, and only
            // when the ranges are not just a single entry whose max already equals the new max.
            if (this.isExp && this.expFromMin && this.fading && this.minMaxValues.Count > 0 && (this.minMaxValues.Count > 1 || this.minMaxValues[0].Value != max))
            {
                if (this.minMaxValues[this.minMaxValues.Count - 1].Value != max)
                {
                    this.minMaxValues.Add(new KeyValuePair<int, int>(min, max));
                }
                this.start = start;
                for (int i = 0; i < minMaxValues.Count - 1; i++)
                {
                    // Each queued range except the last adds its span. Example: ranges (0,100) and
                    // (100,250), start 80 and end 30 give end 130 and distance 50.
                    end += this.minMaxValues[i].Value - this.minMaxValues[i].Key;
                }
                this.distance = end - this.start;
                this.time = 0;
            }
            else
            {
                AddMinMax(min, max);
                base.Start(start, end);
            }
        }

        public override void Fade(ref float value, float t)
        {
            base.Fade(ref value, t);
            //check for next
            if (!fading)
            {
                if (this.minMaxValues != null)
                {
                    this.minMaxValues.Clear();
                }
            }
            else if (this.isExp && this.minMaxValues.Count > 0)
            {
                // When the value passes the first range's max, that range is removed. With
                // expFromMin the start shifts down by that range's span, so the next range counts from its
                // own base.
                int limit = this.minMaxValues[0].Value - (this.expFromMin ? this.minMaxValues[0].Key : 0);
                // Example with expFromMin: a first range of (100,250) gives limit 150; a value of
                // 160 subtracts 150 from start and removes that range.
                if (value > limit)
                {
                    if (this.expFromMin)
                    {
                        this.start -= limit;
                    }
                    this.minMaxValues.RemoveAt(0);
                }
            }
        }
    }
}
