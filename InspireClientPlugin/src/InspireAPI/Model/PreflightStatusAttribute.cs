/*
 * Carries preflight messages as a string array, null in a default instance.
 */
namespace InspireClientPlugin.InspireAPI.Model
{
    public struct PreflightStatusAttribute
    {
	    public string[] preflightMessages;
    }

}
