/*
 * Carries payment request data: a product id from the constructor, optional item and character
 * ids, and two string dictionaries for meta and service payload. Every field can be changed
 * through its property. ToString writes the fields as one JSON object through
 * NXPJSONStringBuilder, in a fixed key order.
 */
using System.Collections.Generic;

namespace WELVIVIK
{
    public class NXPPaymentInfo
    {
        private string productId;
        private Dictionary<string, string> meta;
        private Dictionary<string, string> servicePayload;
        private string itemId;
        private string characterId;

        public NXPPaymentInfo(string productId)
        {
            this.productId = productId;
        }

        public string ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public Dictionary<string, string> Meta
        {
            get { return meta; }
            set { meta = value; }
        }

        public Dictionary<string, string> ServicePayload
        {
            get { return servicePayload; }
            set { servicePayload = value; }
        }

        public string ItemId
        {
            get { return itemId; }
            set { itemId = value; }
        }

        public string CharacterId
        {
            get { return characterId; }
            set { characterId = value; }
        }

        public override string ToString()
        {
            NXPJSONStringBuilder builder = new NXPJSONStringBuilder();

            // Null fields are left out, so new NXPPaymentInfo("p1") prints just
            // {"productId":"p1"}, and a null product id with nothing else set prints {}.
            builder.append("productId", productId)
                .append("itemId", itemId)
                .append("characterId", characterId)
                .append("meta", meta)
                .append("servicePayload", servicePayload)
                ;

            return builder.ToString();
        }
    }
}
