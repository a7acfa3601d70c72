/*
 * Keeps push notification policies: an ad policy and a night policy with the fixed keys "1" and
 * "2", plus game policies in a dictionary keyed by string. Each setter changes the Enable flag of
 * an existing policy in place or creates the policy on first use. Callers holding a returned
 * policy therefore see later changes. ToString nests all three as JSON and omits the ad and night
 * policies until they have been set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WELVIVIK {
    public class NXPPushPolicies : NXPObject {
        private const string AD_PUSH_KEY = "1";
        private const string NIGHT_PUSH_KEY = "2";

        private NXPPushPolicy adPolicy;
        private NXPPushPolicy nightPolicy;
        private Dictionary<string, NXPPushPolicy> gamePolicies;

        public NXPPushPolicies() {
            this.gamePolicies = new Dictionary<string, NXPPushPolicy>();
        }

        public void SetEnableAdPolicy(bool enable) {

            if (this.adPolicy != null) {
                this.adPolicy.Enable = enable;

            } else {
                this.adPolicy = new NXPPushPolicy(AD_PUSH_KEY, enable);
            }
        }

        public void SetEnableNightPolicy(bool enable) {

            if (this.nightPolicy != null) {
                this.nightPolicy.Enable = enable;

            } else {
                this.nightPolicy = new NXPPushPolicy(NIGHT_PUSH_KEY, enable);
            }
        }

        /// <summary>
        /// Returns null until SetEnableAdPolicy has been called at least once; GetNightPolicy
        /// behaves the same way with its own setter.
        /// </summary>
        public NXPPushPolicy GetAdPolicy() {
            return this.adPolicy;
        }

        public NXPPushPolicy GetNightPolicy() {
            return this.nightPolicy;
        }

        /// <summary>
        /// Returns null for an unknown key; a null key makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public NXPPushPolicy GetGamePolicy(string key) {

            if (this.gamePolicies.ContainsKey(key)) {
                return this.gamePolicies[key];
            }

            return null;
        }

        public ReadOnlyCollection<NXPPushPolicy> GetGamePolicyList() {
            // Copies the values into a new list, so the read-only view is a snapshot: policies
            // added later don't appear in it, though the policy objects themselves are shared.
            List<NXPPushPolicy> gamePolicyList = new List<NXPPushPolicy>(this.gamePolicies.Values);
            return gamePolicyList.AsReadOnly();
        }

        public void SetGamePolicyEnable(string key, bool enable) {

            if (this.gamePolicies.ContainsKey(key)) {
                NXPPushPolicy policy = this.gamePolicies[key];
                policy.Enable = enable;

            } else {
                // A new entry gets a Key equal to its dictionary key, which keeps the two
                // consistent.
                this.gamePolicies[key] = new NXPPushPolicy(key, enable);
            }
        }


        public override string ToString()
        {
            NXPJSONStringBuilder builder = new NXPJSONStringBuilder();

            // gamePolicies is never null, so it always appears; with nothing set the result is
            // {"gamePolicies":{}}.
            builder.append("adPolicy", this.adPolicy)
                .append("nightPolicy", this.nightPolicy)
                .append("gamePolicies", this.gamePolicies)
                ;

            return builder.ToString();
        }
    }
}
