/*
 * Declares a shared static integer-to-integer dictionary on the partial class vk.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;

internal partial class vk
{
    /// <summary>
    /// Has no initializer, so it is null until something assigns it.
    /// </summary>
    public static Dictionary<int, int> IntegerMap;
}
