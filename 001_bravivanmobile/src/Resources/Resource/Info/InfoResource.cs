/*
 * Gives strongly typed access to HTML strings stored in the InfoResource embedded resources, one
 * per info topic. Each property looks up its key through a ResourceManager that is created on
 * first use, passing the Culture override. When Culture is null, the ResourceManager falls back to
 * the current UI culture. Property names replace the key's dot with an underscore, so BMI_Html
 * reads the key "BMI.Html".
 */
namespace bravivan.mobile.Resources.Resource.Info {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class InfoResource {
        
        /// <summary>
        /// Stays null until the ResourceManager getter first runs, then holds the manager that
        /// every later lookup reuses.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, which makes every lookup follow CurrentUICulture instead of a fixed
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal InfoResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check is not locked, so two threads may each create a manager. The later
                // assignment wins, and both managers read the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the namespace-qualified name of the embedded
                    // resources. If it does not, GetString throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("bravivan.mobile.Resources.Resource.Info.InfoResource", typeof(InfoResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Because this field is static, setting it changes the language of every property
            // below for all callers at once.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Returns the HTML for the Culture in effect, falling back through parent cultures to the
        /// neutral resources when a culture lacks the key.
        /// </summary>
        internal static string BMI_Html {
            get {
                // GetString returns null when the key is found in no culture along the fallback
                // chain, so callers may receive null here.
                return ResourceManager.GetString("BMI.Html", resourceCulture);
            }
        }
        
        internal static string BMR_Html {
            get {
                return ResourceManager.GetString("BMR.Html", resourceCulture);
            }
        }
        
        internal static string BMRScore_Html {
            get {
                return ResourceManager.GetString("BMRScore.Html", resourceCulture);
            }
        }
        
        internal static string BravivanScore_Html {
            get {
                return ResourceManager.GetString("BravivanScore.Html", resourceCulture);
            }
        }
        
        internal static string Bone_Html {
            get {
                return ResourceManager.GetString("Bone.Html", resourceCulture);
            }
        }
        
        internal static string Compare_Html {
            get {
                return ResourceManager.GetString("Compare.Html", resourceCulture);
            }
        }
        
        internal static string Fat_Html {
            get {
                return ResourceManager.GetString("Fat.Html", resourceCulture);
            }
        }
        
        internal static string FatFree_Html {
            get {
                return ResourceManager.GetString("FatFree.Html", resourceCulture);
            }
        }
        
        internal static string Goal_Html {
            get {
                return ResourceManager.GetString("Goal.Html", resourceCulture);
            }
        }
        
        internal static string LegMuscleScore_Html {
            get {
                return ResourceManager.GetString("LegMuscleScore.Html", resourceCulture);
            }
        }
        
        internal static string MetabolicAge_Html {
            get {
                return ResourceManager.GetString("MetabolicAge.Html", resourceCulture);
            }
        }
        
        internal static string Muscle_Html {
            get {
                return ResourceManager.GetString("Muscle.Html", resourceCulture);
            }
        }
        
        internal static string PhaseAngle_Html {
            get {
                return ResourceManager.GetString("PhaseAngle.Html", resourceCulture);
            }
        }
        
        internal static string PhysiqueScore_Html {
            get {
                return ResourceManager.GetString("PhysiqueScore.Html", resourceCulture);
            }
        }
        
        internal static string QRCode_Html {
            get {
                return ResourceManager.GetString("QRCode.Html", resourceCulture);
            }
        }
        
        internal static string Track_Html {
            get {
                return ResourceManager.GetString("Track.Html", resourceCulture);
            }
        }
        
        internal static string VisceralFat_Html {
            get {
                return ResourceManager.GetString("VisceralFat.Html", resourceCulture);
            }
        }
        
        internal static string Water_Html {
            get {
                return ResourceManager.GetString("Water.Html", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the same way as the properties above; only the key "Weight.Html" differs.
        /// </summary>
        internal static string Weight_Html {
            get {
                return ResourceManager.GetString("Weight.Html", resourceCulture);
            }
        }
    }
}
