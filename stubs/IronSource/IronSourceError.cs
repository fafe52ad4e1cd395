// Stand-in for the IronSource SDK's IronSourceError: the error failure events pass (no failure is raised here, so it holds no code or description).
public class IronSourceError
{
    public int getCode() => 0;

    public string getDescription() => null;
}
