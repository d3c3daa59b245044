using System;

namespace Mechanicus
{
	/// <summary>
	/// Script execution order of a behaviour: lower orders get their Awake, OnEnable, Start and
	/// Update calls before higher ones, the default being 0. Libraries use -9999 so that they are
	/// ready before any script reads them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class ScriptExecutionAttribute : Attribute
	{
		public int Order { get; private set; }

		public ScriptExecutionAttribute(int order)
		{
			Order = order;
		}
	}
}
