/// <summary>
/// Declares a Clone that returns T and a parameterless Reset, both left to the implementer.
/// </summary>
public interface CSFactoryInterface<T>
{
    T Clone();
    void Reset();
}
