/*
 * Parameterless delegate that returns an untyped object.
 */
using Newtonsoft.Json.Serialization;
namespace Newtonsoft.Json.Utilities {
    public delegate object D1();
}
