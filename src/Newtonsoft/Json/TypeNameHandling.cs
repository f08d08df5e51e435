/*
 * Flags enum in which All (3) is Objects combined with Arrays and does not include the separate
 * Auto bit (4).
 */
namespace Newtonsoft.Json {
    using System;

    [Flags()]
    public enum TypeNameHandling {
        None = 0,
        Objects = 1,
        Arrays = 2,
        Auto = 4,
        All = 3,
    }
}
