/*
 * Pairs a type string with an untyped value; DefaultValue is only metadata and does not assign the
 * field.
 */
using System.ComponentModel;

namespace InspireClientPlugin.InspireAPI.Model
{
    internal struct Relationship
{
    [DefaultValue("Relationship")]
    public string type;
    public object value;
}
}
