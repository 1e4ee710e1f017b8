/*
 * Two shared static string-to-int lookup tables, null until some code assigns them.
 */
using System.Collections.Generic;

internal sealed class CodeTables {
    internal static Dictionary<string, int> TaskCodes;
    internal static Dictionary<string, int> StatusCodes;
}
