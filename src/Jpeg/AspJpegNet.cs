/*
 * Exposes the assembly's embedded resources through static properties, creating one
 * ResourceManager on first use and reading entries with whatever culture was last set through
 * Culture.
 */
namespace Evneno.Jpeg {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AspJpegNet {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AspJpegNet() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built lazily on the first read and cached in resourceMan, so
                // later reads reuse the same instance.
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evneno.Jpeg.AspJpegNet", typeof(AspJpegNet).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Stays null until a caller sets it; ResourceManager then looks up entries using
                // the current UI culture.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static byte[] USWebUncoated_icc {
            get {
                // Reads the entry by name and casts it to a byte array; GetObject yields null for
                // a missing entry, which the cast passes through.
                object obj = ResourceManager.GetObject("USWebUncoated_icc", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
