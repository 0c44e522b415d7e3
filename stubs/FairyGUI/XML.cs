// Stand-in for FairyGUI's FairyGUI.Utils.XML (its small XML reader), parsed here with System.Xml.Linq.
using System.Xml.Linq;

namespace FairyGUI.Utils
{
    public class XML
    {
        internal readonly XElement root;

        public XML(string text) { root = XElement.Parse(text); }
    }
}
