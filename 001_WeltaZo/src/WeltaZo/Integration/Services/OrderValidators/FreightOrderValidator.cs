/*
 * Builds the rule list for freight orders. When the context's rc equals qX.qF, the constructor
 * adds seven qM entries, each pairing a FreightOrderRules predicate (qN) with a message key (qW)
 * and all with qT set to qE.qF. For any other rc, no rules are added.
 */
using WeltaZo.Integration.Resources;
using qg;

namespace WeltaZo.Integration.Services.OrderValidators
{
	internal class FreightOrderValidator : rh
	{
		public FreightOrderValidator(qZ context) : base()
		{
			// The context must not be null, because rc is read here even though every rule
			// tolerates a null context.
			if (context.rc == qX.qF)
			{
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.HasFreightDetail,
					qW = MessageKeys.Exceptions.Validation.BillOfLading.IsRequired
				});
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.HasFreightUnits,
					qW = MessageKeys.Exceptions.Validation.BillOfLading.FreightUnitRequired
				});
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.HasFreightItems,
					qW = MessageKeys.Exceptions.Validation.BillOfLading.FreightItemRequired
				});
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.FreightItemsHaveUnits,
					qW = MessageKeys.Exceptions.Validation.BillOfLading.FreightItemFreightUnitRequired
				});
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.HasBillToAccountNumber,
					qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberRequired
				});
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.FreightCollectBillsRecipient,
					qW = MessageKeys.Exceptions.Validation.SpecialService.FreightCollectRequiresBillRecipient
				});
				Add(new qM
				{
					qT = qE.qF,
					qN = FreightOrderRules.HasShipToPhoneForDirectDelivery,
					qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber
				});
			}
		}
	}
}
