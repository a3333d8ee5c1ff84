/*
 * Request body for a price estimate, built from the same Item, PickupLocation, DeliveryLocation
 * and DeliverBetween types as a full shipment request, plus ZipToZipString, a readable route
 * summary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Rsd.Api
{
    [DataContract]
    public class EstimateRequest
    {
        private IList<Item> _items;

        [DataMember(Name = "items")]
        public IList<Item> Items
        {
            get => _items;
            set => _items = value;
        }

        private PickupLocation _pickupLocation;

        [DataMember(Name = "pickup_location")]
        public PickupLocation PickupLocation
        {
            get => _pickupLocation;
            set => _pickupLocation = value;
        }

        private DeliveryLocation _deliveryLocation;

        [DataMember(Name = "delivery_location")]
        public DeliveryLocation DeliveryLocation
        {
            get => _deliveryLocation;
            set => _deliveryLocation = value;
        }

        private string _pickupAfter;

        [DataMember(Name = "pickup_after")]
        public string PickupAfter
        {
            get => _pickupAfter;
            set => _pickupAfter = value;
        }

        private DeliverBetween _deliverBetween;

        [DataMember(Name = "deliver_between")]
        public DeliverBetween DeliverBetween
        {
            get => _deliverBetween;
            set => _deliverBetween = value;
        }

        /// <summary>
        /// Has no DataMember attribute, so DataContract serialization leaves it out of the payload;
        /// it only derives text from the two addresses.
        /// </summary>
        public string ZipToZipString
        {
            get
            {
                // A missing location or address on either side yields an empty string instead of a
                // null reference exception.
                if (PickupLocation != null && PickupLocation.Address != null &&
                    DeliveryLocation != null && DeliveryLocation.Address != null)
                {
                    // Null zips count as empty and short ones are left-padded with zeros, e.g.
                    // "2108" and "90210" give "02108 -> 90210" and a null zip gives "00000"; zips
                    // longer than five characters pass through unchanged.
                    return (PickupLocation.Address.Zip ?? string.Empty).PadLeft(5, '0') + " -> " +
                           (DeliveryLocation.Address.Zip ?? string.Empty).PadLeft(5, '0');
                }

                return string.Empty;
            }
        }
    }
}
