namespace TemplateEditor.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Manager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringDecoder.DecodeString("", 61833), typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Bitmap1
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 58895), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap2
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 59305), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap3
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 60781), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap4
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 62370), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap5
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 59569), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap6
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 63722), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap7
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 62121), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap8
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 61348), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap9
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 58508), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap10
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 59541), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap11
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 61344), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap12
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 62028), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap13
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 62663), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Bitmap14
        {
            get
            {
                object obj = Manager.GetObject(StringDecoder.DecodeString("", 60610), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
