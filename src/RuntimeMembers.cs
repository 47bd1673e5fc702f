/*
 * Reads, writes and calls public instance members by name through reflection, so callers can use
 * components they hold only as object. Get and Set try a field first, then a property, and throw
 * MissingMemberException when neither exists; Invoke throws MissingMethodException. NumberEquals
 * treats null, strings and non-IConvertible values as unequal and otherwise compares as double, so
 * 1, 1.0f and 1L all equal 1.
 */
using System;
using System.Reflection;

public static class RuntimeMembers
{
	const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance;

	public static object Get(object obj, string name)
	{
		Type type = obj.GetType();
		FieldInfo field = type.GetField(name, Flags);
		if(field != null)
			return field.GetValue(obj);
		PropertyInfo property = type.GetProperty(name, Flags);
		if(property != null)
			return property.GetValue(obj, null);
		throw new MissingMemberException(type.Name, name);
	}

	public static void Set(object obj, string name, object value)
	{
		Type type = obj.GetType();
		FieldInfo field = type.GetField(name, Flags);
		if(field != null)
		{
			field.SetValue(obj, value);
			return;
		}
		PropertyInfo property = type.GetProperty(name, Flags);
		if(property != null)
		{
			property.SetValue(obj, value, null);
			return;
		}
		throw new MissingMemberException(type.Name, name);
	}

	public static object Invoke(object obj, string name, params object[] args)
	{
		Type type = obj.GetType();
		MethodInfo method = type.GetMethod(name, Flags);
		if(method == null)
			throw new MissingMethodException(type.Name, name);
		return method.Invoke(obj, args);
	}

	public static bool NumberEquals(object value, int number)
	{
		if(value == null || value is string || !(value is IConvertible))
			return false;
		return Convert.ToDouble(value) == number;
	}
}
