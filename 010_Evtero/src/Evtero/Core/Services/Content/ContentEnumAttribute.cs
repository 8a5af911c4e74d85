using System;

namespace Evtero.Core.Services.Content
{
	/// <summary>
	/// Marks an enum whose values the content (scene and configuration files) names.
	/// </summary>
	[AttributeUsage(AttributeTargets.Enum)]
	public class ContentEnumAttribute : Attribute
	{
	}
}
