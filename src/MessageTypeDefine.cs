/// <summary>
/// Holds one static, reassignable message key string, "changesth", for shared use.
/// </summary>
public class MessageTypeDefine
{
    public static string CHANGE_STH = "changesth";
}
