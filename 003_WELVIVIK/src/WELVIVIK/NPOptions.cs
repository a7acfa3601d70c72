/*
 * Holds login options: a default login type list and two three-state switches. Each switch starts
 * as NOT_INITIALIZED and becomes ENABLED or DISABLED only through its setter. ToString and
 * FromJson both go through a private serializable wrapper, because JsonUtility can only read and
 * write that wrapper's public fields, not the private fields here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WELVIVIK {
    public class NPOptions {
        /// <summary>
        /// NOT_INITIALIZED is set to -1 so that DISABLED and ENABLED take 0 and 1; no setter ever
        /// assigns NOT_INITIALIZED again.
        /// </summary>
        public enum GoogleSignInInsteadOfGcidLoginOption {
            NOT_INITIALIZED = -1,
            DISABLED,
            ENABLED,
        }

        public enum NgsmOption {
            NOT_INITIALIZED = -1,
            DISABLED,
            ENABLED,
        }

        /// <summary>
        /// Stays null until DefaultLoginTypeList is assigned or FromJson reads a list.
        /// </summary>
        private List<NPLoginType> defaultLoginTypeList = null;
        private GoogleSignInInsteadOfGcidLoginOption googleSignInInsteadOfGcidLogin = GoogleSignInInsteadOfGcidLoginOption.NOT_INITIALIZED;
        private NgsmOption useNgsm = NgsmOption.NOT_INITIALIZED;
        
        public NPOptions() {
        }

        public List<NPLoginType> DefaultLoginTypeList {
            get {
                return defaultLoginTypeList;
            }
            set {
                defaultLoginTypeList = value;
            }
        }

        public bool isGoogleSignInInsteadOfGcidLogin()
        {
            // Returns false for both DISABLED and NOT_INITIALIZED, so a switch that was never set
            // reads as off.
            return googleSignInInsteadOfGcidLogin == GoogleSignInInsteadOfGcidLoginOption.ENABLED ? true : false;
        }

        public void setGoogleSignInInsteadOfGcidLogin(bool enable)
        {
            if(enable)
            {
                googleSignInInsteadOfGcidLogin = GoogleSignInInsteadOfGcidLoginOption.ENABLED;
            }
            else
            {
                googleSignInInsteadOfGcidLogin = GoogleSignInInsteadOfGcidLoginOption.DISABLED;
            }
        }

        public bool isNgsmEnabled()
        {
            // As with the other switch, NOT_INITIALIZED reads as false here.
            return useNgsm == NgsmOption.ENABLED ? true : false;
        }

        public void setNgsmEnabled(bool enable)
        {
            if (enable)
            {
                useNgsm = NgsmOption.ENABLED;
            }
            else
            {
                useNgsm = NgsmOption.DISABLED;
            }
        }

        public override string ToString()
        {
            return new NPOptionSerializableWrapper(this).ToString();
        }


        /// <summary>
        /// Marked Serializable with public fields so that JsonUtility includes them. The list field
        /// holds the same list reference as the options object, not a copy of it.
        /// </summary>
        [System.Serializable]
        private class NPOptionSerializableWrapper {
            public List<NPLoginType> defaultLoginTypeList;
            public GoogleSignInInsteadOfGcidLoginOption googleSignInInsteadOfGcidLogin;
            public NgsmOption useNgsm;

            /// <summary>
            /// A nested class can read NPOptions' private fields, which is how the two raw switch
            /// values are copied without public getters.
            /// </summary>
            public NPOptionSerializableWrapper(NPOptions options) {
                this.defaultLoginTypeList = options.DefaultLoginTypeList;
                this.googleSignInInsteadOfGcidLogin = options.googleSignInInsteadOfGcidLogin;
                this.useNgsm = options.useNgsm;

            }
            public override string ToString()
            {
                // The true argument makes JsonUtility produce indented output.
                return JsonUtility.ToJson(this, true);
            }

            public static NPOptions FromJson(string jsonRaw) {

                NPOptions npOptions = new NPOptions();

                try {
                    // Seeding the wrapper from fresh defaults means any field missing from jsonRaw
                    // stays NOT_INITIALIZED, or null for the list, after the overwrite.
                    NPOptionSerializableWrapper warpperFromJson = new NPOptionSerializableWrapper(npOptions);
                    JsonUtility.FromJsonOverwrite(jsonRaw, warpperFromJson);

                    npOptions.defaultLoginTypeList = warpperFromJson.defaultLoginTypeList;
                    npOptions.useNgsm = warpperFromJson.useNgsm;
                    npOptions.googleSignInInsteadOfGcidLogin = warpperFromJson.googleSignInInsteadOfGcidLogin;

                } catch (Exception e) {
                    // If FromJsonOverwrite throws, the three copies above are skipped, so the
                    // caller receives all-default options instead of an exception.
                    NPAccount.ToyDebugLog("NPOptionSerializableWrapper.JsonToObject exception : " + e.ToString());
                }

                return npOptions;
            }
        }

        internal static NPOptions FromJson(string jsonRaw) {
            return NPOptionSerializableWrapper.FromJson(jsonRaw);
        }
    }
}
