/*
 * A float kept between a lower and an upper bound, raising ValueChange with (min, value, max)
 * after every setter or SetValues call, even when nothing changed. Each setter adjusts its
 * incoming argument rather than the other stored fields, so Min never exceeds Value and Max never
 * falls below it.
 */
using System;

namespace Evtero
{
    public class Numeric
    {
        public event Action<float, float, float> ValueChange;
        private float minValue;
        private float maxValue;
        private float value;

        public Numeric()
        {
        }

        /// <summary>
        /// Widens the bounds to include value instead of rejecting it: (5, 2, 10) stores a min of
        /// 2.
        /// </summary>
        public void SetValues(float minValue, float value, float maxValue)
        {
            if(minValue > value)
                minValue = value;
            if(maxValue < value)
                maxValue = value;

            this.minValue = minValue;
            this.value = value;
            this.maxValue = maxValue;

            Update();
        }

        public float Min
        {
            get { return minValue; }
            set
            {
                if(value > this.value)
                    value = this.value;

                minValue = value;
                Update();
            }
        }

        public float Max
        {
            get { return maxValue; }
            set
            {
                if(value < this.value)
                    value = this.value;

                maxValue = value;
                Update();
            }
        }

        public float Value
        {
            get { return value; }
            set
            {
                if(value < minValue)
                    value = minValue;

                if(value > maxValue)
                    value = maxValue;

                this.value = value;
                Update();
            }
        }

        /// <summary>
        /// Maps Value's position within Min..Max onto the given range: min 0, max 10, value 5 and a
        /// target of 100..200 give 150. A zero-width range counts as position 0 and returns
        /// minValue.
        /// </summary>
        public float Scale(float minValue, float maxValue)
        {
            float scale = 0;
            if(this.maxValue - this.minValue != 0)
                scale = (value - this.minValue) / (this.maxValue - this.minValue);
            return (maxValue - minValue) * scale + minValue;
        }

        private void Update()
        {
            if(ValueChange != null)
                ValueChange(minValue, value, maxValue);
        }
    }
}
