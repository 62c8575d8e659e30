using System;

public static class Utilities
{
    /// <summary>
    /// The value at that position in the enum's declaration order.
    /// </summary>
    public static T GetEnum<T>(int _index) where T : struct, Enum
    {
        return (T)Enum.GetValues(typeof(T)).GetValue(_index);
    }

    /// <summary>
    /// The value's position in the enum's declaration order, or -1 if it is not declared.
    /// </summary>
    public static int GetIndex<T>(T _value) where T : struct, Enum
    {
        return Array.IndexOf(Enum.GetValues(typeof(T)), _value);
    }
}
