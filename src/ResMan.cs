using System.Drawing;
using System.IO;

namespace Win81ToUSB {
    public static class ResMan {
        /// <summary>
        /// Loads an icon embedded in this assembly under the given logical name.
        /// </summary>
        public static Icon GetIcon(string name) {
            using (Stream stream = typeof(ResMan).Assembly.GetManifestResourceStream(name)) {
                return new Icon(stream);
            }
        }
    }
}
