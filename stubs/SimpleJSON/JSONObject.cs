// Stand-in for SimpleJSON's JSONObject: src only names it as a parameter type.
namespace SimpleJSON
{
    public class JSONObject
    {
    }
}
