// Stand-in for the IronSource SDK's IronSourceError: an error code and description passed to failure events.
public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        code = errorCode;
        description = errorDescription;
    }

    public int getCode() => code;

    public string getDescription() => description;

    public override string ToString() => code + " : " + description;
}
