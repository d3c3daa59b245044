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
		public const int DEFAULT_ORDER = 0;

		public int Order { get; private set; }

		public ScriptExecutionAttribute(int order)
		{
			Order = order;
		}

		/// <summary>
		/// Order of a behaviour type, read from the attribute on the type or on one of its base
		/// types; DEFAULT_ORDER when there is none.
		/// </summary>
		public static int GetOrder(Type type)
		{
			if (type == null)
			{
				return DEFAULT_ORDER;
			}

			ScriptExecutionAttribute attribute = (ScriptExecutionAttribute)GetCustomAttribute(type, typeof(ScriptExecutionAttribute), true);
			return attribute != null ? attribute.Order : DEFAULT_ORDER;
		}
	}
}
