/*
 * Declares an empty subclass of the package shipping reply, and a reply that reads one integer
 * index after the base class has parsed the payload. The index stays 0 when the parsed elements
 * are missing or lack the field.
 */
using System;
using WeltaZo.Carriers.Outbound;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Carriers.Fdx.Fsms
{
    class FsmsPackageShippingReply : PackageShippingReply
    {
    }

    class OutboundReply : FsmsRequestBase
    {
        private int _outBoardIndex;

        public int OutBoardIndex
		{
            get { return _outBoardIndex; }
        }

		public override void DeliverPayload(string transactionString)
		{
			base.DeliverPayload(transactionString);
			if(ElementsByName != null)
			{
                // The index is read from the field keyed by QueueMessageField.METER_NUMBER and
                // converted with Convert.ToInt32.
                object ob = ElementsByName
                    .GetNamedItem(QueueMessageField.METER_NUMBER);
					
				if (ob != null)
                    _outBoardIndex = Convert.ToInt32(ob);
			}
		}
    }
}
