// Small replacement for Boo.Lang.Runtime.RuntimeServices, which scripts converted from UnityScript call on boxed values.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static double UnboxDouble(object value) { return Convert.ToDouble(value, CultureInfo.InvariantCulture); }
		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }
		public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value, CultureInfo.InvariantCulture); }

		public static object InvokeUnaryOperator(string operatorName, object operand)
		{
			if (operatorName == "op_UnaryNegation") return -(dynamic)operand;
			throw new ArgumentException("unknown operator " + operatorName);
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName == "op_Addition") return (dynamic)lhs + (dynamic)rhs;
			throw new ArgumentException("unknown operator " + operatorName);
		}
	}
}
