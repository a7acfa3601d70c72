/*
 * A single push policy made of a key, an on/off flag and a name, of which only Enable can change
 * after construction. ToString renders all three through NXPJSONStringBuilder.
 */
namespace WELVIVIK {
    public class NXPPushPolicy : NXPObject {
        private string key;
        private bool enable;
        private string name;

        public NXPPushPolicy() {
            this.key = string.Empty;
            this.enable = false;
            this.name = string.Empty;
        }

        public NXPPushPolicy(string key, bool enable) {
            this.key = key;
            this.enable = enable;
            this.name = string.Empty;
        }

        public string Key {
            get {
                return key;
            }
        }

        public bool Enable {
            get {
                return enable;
            }

            set {
                enable = value;
            }
        }

        public string Name {
            get {
                return name;
            }
        }

        public override string ToString() {

            NXPJSONStringBuilder builder = new NXPJSONStringBuilder();

            // Key "1" with Enable true gives {"key":"1", "enable":true, "name":""}. name stays
            // empty because both constructors set it to string.Empty and Name has no setter.
            builder.append("key", this.key)
                .append("enable", this.enable)
                .append("name", this.name)
                ;

            return builder.ToString();
        }
    }
}
