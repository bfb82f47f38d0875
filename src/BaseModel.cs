/// <summary>
/// Base of the models. X.Instance and Singleton&lt;X&gt;.Instance are the same object, since the
/// instance comes from the shared DORVOZA.Common.Singleton&lt;T&gt;.
/// </summary>
public class BaseModel<T> : DORVOZA.Common.Singleton<T> where T : new()
{
}
