/*
 * Builds a fixed credits text: two heading lines, an underscore rule, then one entry per line for
 * each listed individual, organisation, website and forum, ending with a closing line. No input or
 * state changes the result, so every call returns the same string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Internal class holding only the static credits builder, which needs no instance.
    /// </summary>
    class _ReadMe
    {
        /// <summary>
        /// Each Environment.NewLine ends the entry before it, so the returned string ends with a
        /// newline, and splitting it on NewLine gives an empty last element.
        /// </summary>
        public static string CodeContributers()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("The following individuals, companies, resources, and forums");
            sb.Append(Environment.NewLine);
            sb.Append("have contributed in varying degrees to the code in these utilities");
            sb.Append(Environment.NewLine);
            sb.Append(@"_______________________________________________________________________");
            sb.Append(Environment.NewLine);
            sb.Append("Sam Porter");
            sb.Append(Environment.NewLine);
            sb.Append("Realtime International");
            sb.Append(Environment.NewLine);
            sb.Append("www.swamp.org");
            sb.Append(Environment.NewLine);
            sb.Append("Autodesk forums");
            sb.Append(Environment.NewLine);
            sb.Append("Lee Morgan blog");
            sb.Append(Environment.NewLine);
            sb.Append("Building Coder blog");
            sb.Append(Environment.NewLine);
            sb.Append("Chris Avery");
            sb.Append(Environment.NewLine);
            sb.Append("Source Forge");
            sb.Append(Environment.NewLine);
            sb.Append("Code Project");
            sb.Append(Environment.NewLine);
            sb.Append("Stack Overflow");
            sb.Append(Environment.NewLine);
            sb.Append("www.codeplex.com");
            sb.Append(Environment.NewLine);
            sb.Append("Microsoft Developers Network (MSDN)");
            sb.Append(Environment.NewLine);
            sb.Append("Autodesk Developers Network (ADN)");
            sb.Append(Environment.NewLine);
            sb.Append("and others...");
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }
    }
}
