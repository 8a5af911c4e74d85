/*
 * Computes and memoizes the distance covered by a velocity interpolation, which is the integral of
 * its Y value over time summed step by step. Results are cached per interpolator and step size, so
 * a repeated request skips the simulation.
 */
using System;
using System.Collections.Generic;
using ReelsEngine.Components;

namespace ReelsEngine
{
	
	class InterpolationPair : IEquatable<InterpolationPair>
	{
		public VelocityInterpolation Interpolator;
		public float Step;
		
		public InterpolationPair(VelocityInterpolation interpolator, float step)
		{
			Interpolator = interpolator;
			Step = step;
		}
		
		public bool Equals(InterpolationPair obj)
		{
			return obj != null && Interpolator.Equals(obj.Interpolator) && this.Step == obj.Step;
		}
		
		public override bool Equals (object obj)
		{
			return Equals(obj as InterpolationPair);
		}
		
		public override int GetHashCode()
		{
			// Equal pairs give equal hashes. For example, a step of 1/60 contributes
			// (int)(0.016667*10000) = 166.
			return (Interpolator.GetHashCode() << 4) | (int)(Step * 10000);
		}
	}
	
	public class IntegrationHelper
	{
		private Dictionary<InterpolationPair, float> integrationCache;
		
		public IntegrationHelper()
		{
			integrationCache = new Dictionary<InterpolationPair, float>();
		}
		
		public float Integrate(VelocityInterpolation interpolator, float step)
		{
			float result;
			var pair = new InterpolationPair(interpolator, step);

			if (!integrationCache.TryGetValue(pair, out result))
			{
				result = IntegrateInternal(interpolator, step);
				integrationCache.Add(pair, result);
			}
			return result;
		}
		
		/// <summary>
		/// Steps the interpolator until IsDone, so it is left finished. This is a rectangle sum: Y
		/// values 2, 3 and 1 with step 0.5 give (2+3+1)*0.5 = 3.
		/// </summary>
		private float IntegrateInternal(VelocityInterpolation interpolator, float step)
		{
			var pos = 0f;
			while (!interpolator.IsDone)
			{
				interpolator.Step(step);
				pos += interpolator.Value.Y;
			}
			return pos * step;
		}
	}
}
