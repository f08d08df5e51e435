/*
 * Parameterless factory delegate that returns a value of type T.
 */
using Newtonsoft.Json.Utilities;
 
namespace Newtonsoft.Json.Utilities
{
  internal delegate T Creator<T>();
}
