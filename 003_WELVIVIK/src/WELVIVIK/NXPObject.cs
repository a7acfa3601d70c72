/*
 * An empty base type that lets NXPJSONStringBuilder nest subclasses such as NXPPushPolicy.
 */
namespace WELVIVIK {
    public class NXPObject {
        public NXPObject() {
        }
    }
}
