namespace Pelrevan.CONEXPP {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResourceConexPP {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceConexPP() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pelrevan.CONEXPP.ResourceConexPP", typeof(ResourceConexPP).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CMD_TS {
            get {
                return ResourceManager.GetString("CMD_TS", resourceCulture);
            }
        }
        
        public static string CMD_VE {
            get {
                return ResourceManager.GetString("CMD_VE", resourceCulture);
            }
        }
        
        public static string ControllerErrorB1 {
            get {
                return ResourceManager.GetString("ControllerErrorB1", resourceCulture);
            }
        }
        
        public static string ControllerErrorB2 {
            get {
                return ResourceManager.GetString("ControllerErrorB2", resourceCulture);
            }
        }
        
        public static string ControllerErrorB3 {
            get {
                return ResourceManager.GetString("ControllerErrorB3", resourceCulture);
            }
        }
        
        public static string ControllerErrorB4 {
            get {
                return ResourceManager.GetString("ControllerErrorB4", resourceCulture);
            }
        }
        
        public static string ControllerErrorC1 {
            get {
                return ResourceManager.GetString("ControllerErrorC1", resourceCulture);
            }
        }
        
        public static string ControllerErrorC2 {
            get {
                return ResourceManager.GetString("ControllerErrorC2", resourceCulture);
            }
        }
        
        public static string ControllerErrorC3 {
            get {
                return ResourceManager.GetString("ControllerErrorC3", resourceCulture);
            }
        }
        
        public static string ControllerErrorC4 {
            get {
                return ResourceManager.GetString("ControllerErrorC4", resourceCulture);
            }
        }
        
        public static string ControllerErrorD1 {
            get {
                return ResourceManager.GetString("ControllerErrorD1", resourceCulture);
            }
        }
        
        public static string ControllerErrorD2 {
            get {
                return ResourceManager.GetString("ControllerErrorD2", resourceCulture);
            }
        }
        
        public static string ControllerErrorD3 {
            get {
                return ResourceManager.GetString("ControllerErrorD3", resourceCulture);
            }
        }
        
        public static string ControllerErrorD4 {
            get {
                return ResourceManager.GetString("ControllerErrorD4", resourceCulture);
            }
        }
        
        public static string ControllerState0A {
            get {
                return ResourceManager.GetString("ControllerState0A", resourceCulture);
            }
        }
        
        public static string ControllerState0B {
            get {
                return ResourceManager.GetString("ControllerState0B", resourceCulture);
            }
        }
        
        public static string ControllerState0C {
            get {
                return ResourceManager.GetString("ControllerState0C", resourceCulture);
            }
        }
        
        public static string ControllerState0D {
            get {
                return ResourceManager.GetString("ControllerState0D", resourceCulture);
            }
        }
        
        public static string ControllerState0E {
            get {
                return ResourceManager.GetString("ControllerState0E", resourceCulture);
            }
        }
        
        public static string ControllerState0F {
            get {
                return ResourceManager.GetString("ControllerState0F", resourceCulture);
            }
        }
        
        public static string ControllerState10 {
            get {
                return ResourceManager.GetString("ControllerState10", resourceCulture);
            }
        }
        
        public static string ControllerState11 {
            get {
                return ResourceManager.GetString("ControllerState11", resourceCulture);
            }
        }
        
        public static string ControllerState14 {
            get {
                return ResourceManager.GetString("ControllerState14", resourceCulture);
            }
        }
        
        public static string ControllerState1E {
            get {
                return ResourceManager.GetString("ControllerState1E", resourceCulture);
            }
        }
        
        public static string ControllerState1F {
            get {
                return ResourceManager.GetString("ControllerState1F", resourceCulture);
            }
        }
        
        public static string ControllerState28 {
            get {
                return ResourceManager.GetString("ControllerState28", resourceCulture);
            }
        }
        
        public static string ControllerState32 {
            get {
                return ResourceManager.GetString("ControllerState32", resourceCulture);
            }
        }
        
        public static string ControllerState33 {
            get {
                return ResourceManager.GetString("ControllerState33", resourceCulture);
            }
        }
        
        public static string ControllerState34 {
            get {
                return ResourceManager.GetString("ControllerState34", resourceCulture);
            }
        }
        
        public static string ControllerState35 {
            get {
                return ResourceManager.GetString("ControllerState35", resourceCulture);
            }
        }
        
        public static string ControllerState3C {
            get {
                return ResourceManager.GetString("ControllerState3C", resourceCulture);
            }
        }
        
        public static string ControllerState3D {
            get {
                return ResourceManager.GetString("ControllerState3D", resourceCulture);
            }
        }
        
        public static string ControllerState3E {
            get {
                return ResourceManager.GetString("ControllerState3E", resourceCulture);
            }
        }
        
        public static string ControllerState46 {
            get {
                return ResourceManager.GetString("ControllerState46", resourceCulture);
            }
        }
        
        public static string ControllerState47 {
            get {
                return ResourceManager.GetString("ControllerState47", resourceCulture);
            }
        }
        
        public static string Error_001 {
            get {
                return ResourceManager.GetString("Error_001", resourceCulture);
            }
        }
        
        public static string Error_0011 {
            get {
                return ResourceManager.GetString("Error_0011", resourceCulture);
            }
        }
        
        public static string Error_002 {
            get {
                return ResourceManager.GetString("Error_002", resourceCulture);
            }
        }
        
        public static string Error_0021 {
            get {
                return ResourceManager.GetString("Error_0021", resourceCulture);
            }
        }
        
        public static string Error_003 {
            get {
                return ResourceManager.GetString("Error_003", resourceCulture);
            }
        }
        
        public static string Error_0031 {
            get {
                return ResourceManager.GetString("Error_0031", resourceCulture);
            }
        }
        
        public static string Error_004 {
            get {
                return ResourceManager.GetString("Error_004", resourceCulture);
            }
        }
        
        public static string Error_005 {
            get {
                return ResourceManager.GetString("Error_005", resourceCulture);
            }
        }
        
        public static string Error_006 {
            get {
                return ResourceManager.GetString("Error_006", resourceCulture);
            }
        }
        
        public static string Error_007 {
            get {
                return ResourceManager.GetString("Error_007", resourceCulture);
            }
        }
        
        public static string Info_end_CMD {
            get {
                return ResourceManager.GetString("Info_end_CMD", resourceCulture);
            }
        }
        
        public static string Info_start_CMD {
            get {
                return ResourceManager.GetString("Info_start_CMD", resourceCulture);
            }
        }
        
        public static string QMark {
            get {
                return ResourceManager.GetString("QMark", resourceCulture);
            }
        }
        
        public static string StopMotion {
            get {
                return ResourceManager.GetString("StopMotion", resourceCulture);
            }
        }
    }
}
