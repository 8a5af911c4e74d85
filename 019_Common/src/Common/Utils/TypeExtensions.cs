using System;

namespace SYDENOR.Common.Utils
{
	public static class TypeExtensions
	{
		public static bool IsInsignificant(this double value, double tolerance = 0.01)
		{
			return Math.Abs(value) < tolerance;
		}
	}
}
