namespace E
{
    /// <summary>
    /// The argument handed to a script column's calculate(ctx).
    /// </summary>
    public class ScriptContext
    {
    }
}
