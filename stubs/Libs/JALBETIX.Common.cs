// Stand-in for the maker's common library under its dotted namespace JALBETIX.Common. EntryCollection.cs
// and WriteProgressForm.cs import it but take no type from it; a using of a namespace from another
// assembly only compiles when that namespace holds a type. The fewest lines that put a real type there:
// the same message box, reached under this spelling by deriving from JALBETIX_Common.JALBETIX_MessageBox.
namespace JALBETIX.Common
{
    /// <summary>The message box of JALBETIX_Common, reachable under the dotted namespace.</summary>
    public abstract class JALBETIX_MessageBox : JALBETIX_Common.JALBETIX_MessageBox
    {
    }
}
