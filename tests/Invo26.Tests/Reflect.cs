using System.Reflection;

namespace Invo26.Tests;

/// <summary>
/// Reaches a window's controls and handlers, and a class's private members, by their names.
/// </summary>
internal static class Reflect
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Get<T>(this object o, string name) => (T)o.GetType().GetField(name, All)!.GetValue(o)!;

    public static object? Call(this object o, string name, params object?[] args) => Invoke(o.GetType(), o, name, args);

    public static object? CallStatic(Type t, string name, params object?[] args) => Invoke(t, null, name, args);

    static object? Invoke(Type t, object? o, string name, object?[] args)
    {
        try { return t.GetMethods(All).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args); }
        catch (TargetInvocationException ex) { throw ex.InnerException!; }
    }

    /// <summary>
    /// Runs a click handler as the button would.
    /// </summary>
    public static void Fire(this object form, string handler) => form.Call(handler, form, EventArgs.Empty);
}
