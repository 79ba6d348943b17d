/*
 * Empty internal class with no members; nothing in it runs.
 */
using System.Windows.Forms;

namespace Realtime.Common.Toolkit
{
    class _AAA_CodeSnippets
    {
    }
}
