using System.Collections.Generic;

namespace XamSvg.Internals
{
    internal class SvgStyleSet
    {
        private readonly Dictionary<string, string> styleMap = new Dictionary<string, string>();

        public SvgStyleSet(string pString)
        {
            // Names and values are trimmed. A part with no colon or with several colons is
            // dropped, and a repeated name keeps its last value.
            foreach (var style in pString.Split(';'))
            {
                var nameAndValue = style.Split(':');
                if (nameAndValue.Length == 2)
                {
                    styleMap[nameAndValue[0].Trim()] = nameAndValue[1].Trim();
                }
            }
        }

        public string GetStyle(string name)
        {
            string returnString;
            // A missing name gives null rather than throwing.
            if (!styleMap.TryGetValue(name, out returnString))
            {
                return null;
            }
            return returnString;
        }
    }
}
