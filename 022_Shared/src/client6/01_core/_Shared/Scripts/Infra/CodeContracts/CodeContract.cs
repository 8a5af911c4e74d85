/*
 * Argument checks that throw CodeContractException with a formatted message when a condition
 * fails. Message arguments go through SafeToString, so a null value shows as (null). The
 * comparison checks use IComparable.CompareTo with an object argument, so the reference value must
 * have a type the checked value can compare with. For example, an int compared with a long throws
 * ArgumentException instead of a contract error.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Shared.Dev.Infrastructure.Utils;

namespace BRITEVEX.Shared.Dev.Infrastructure.CodeContracts
{
	public static class CodeContract
	{
		private static string FormatValue(string template, object arg)
		{
			return String.Format(
				template,
				StringFormatUtils.SafeToString(arg)
				);
		}
		
		private static string FormatValue(string template, object arg0, object arg1)
		{
			return String.Format(
				template,
				StringFormatUtils.SafeToString(arg0),
				StringFormatUtils.SafeToString(arg1)
				);
		}
		
		public static void NotNull<T>(T obj, string name) where T : class
		{
			if (obj == null)
			{
				throw new CodeContractException(
					FormatValue("'{0}' cannot be null!", name)
					);
			}
		}

		public static void IsNull<T>(T obj, string name) where T : class
		{
			if (obj != null)
			{
				throw new CodeContractException(
					FormatValue("'{0}' must be null!", name)
					);
			}
		}

		public static void IsTrue(bool source, string msg)
		{
			if (!source)
			{
				// When msg is null, a generic message that names source is used instead.
				throw new CodeContractException(
					msg ?? FormatValue("'{0}' should be true!", "source")
					);
			}
		}
		
		public static void GreaterThan<T>(T value, object refValue, string name) where T : IComparable
		{
			// A CompareTo result of zero or less means "not greater". Example: 3 against 3 throws,
			// while 4 against 3 passes.
			if (value.CompareTo(refValue) <= 0)
			{
				throw new CodeContractException(
					FormatValue("'{0}' must be greater than '{1}'!", name, refValue)
				);
			}
		}
		
		public static void GreaterOrEqualTo<T>(T value, object refValue, string name) where T : IComparable
		{
			if (value.CompareTo(refValue) < 0)
			{
				throw new CodeContractException(
					FormatValue("'{0}' must be greater or equal to '{1}'!", name, refValue)
				);
			}
		}

		public static void NotEqualTo<T>(T value, object refValue, string name) where T : IComparable
		{
			if (value.CompareTo(refValue) == 0)
			{
				throw new CodeContractException(
					FormatValue("'{0}' must not be equal to '{1}'!", name, refValue)
				);
			}
		}

		public static void EqualTo<T>(T value, object refValue, string name) where T : IComparable
		{		
		    if (value.CompareTo(refValue) != 0)
		    {
		        throw new CodeContractException(
		            FormatValue("'{0}' must be equal to '{1}'!", name, refValue)
		        );
		    }
		}

        public static void NotNullAll<T>(IEnumerable<T> value, string collection, string element) where T : class
        {
            // The collection itself is checked first, so a null collection reports the collection
            // name. Otherwise the first null element throws with the element name.
            NotNull(value, collection);

            foreach (var e in value)
            {
                NotNull(e, element);
            }
        }
	}
	
	public class CodeContractException : Exception
	{
		public CodeContractException(string message) : base(message) { }
	}
}
