/*
 * Marker attribute that can be placed only on enum types; it carries no data.
 */
using System;

namespace Evtero.Core.Services.Content
{
	[AttributeUsage(AttributeTargets.Enum)]
	public class ContentEnumAttribute : Attribute
	{
	}
}
