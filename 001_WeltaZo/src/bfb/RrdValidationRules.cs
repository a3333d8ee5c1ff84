using WeltaZo.Integration.Resources;


namespace bfb
{
	/// <summary>
	///	Validation rules for the RR Donnelley carrier.
	/// </summary>
	internal class RrdValidationRules : qg.rh
	{
		/// ---
		/// <summary>
		/// Initializes a new instance of the <see cref="RrdValidationRules"/> class.
		/// </summary>
		/// ---
		/// <param name="context">
		/// <para>
		/// The context
		/// </para>
		/// <para> representing the object
		/// </para>
		/// <para>being validated.</para>
		/// </param>
		public RrdValidationRules(qg.qZ context)
		{
			// Shipment-level rules apply only when the context is a shipment, and package-level
			// rules only when it is a package.
			if (context.rc == qg.qX.qF)
			{
				Add(new qg.qM
				{
					qT      = qg.qE.qH,
					qN  = c => RrdValidation.IsExportInformationValid(c),
					qW = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
				});

				Add(new qg.qM
				{
					qT      = qg.qE.qF,
					qN  = c => RrdValidation.IsDestinationStateValid(c),
					qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName
				});
			}

			// Every context kind other than the package kind stops here after any shipment rules,
			// so the package rules below are skipped.
			if (context.rc != qg.qX.qG)
				return;

			Add(new qg.qM
			{
				qT      = qg.qE.qG,
				qN  = c => qg.qy.qA(c),
				qW = MessageKeys.Exceptions.Validation.Package.DimensionLength
			});

			Add(new qg.qM
			{
				qT      = qg.qE.qG,
				qN  = c => RrdValidation.IsCostCenterReferenceValid(c),
				qW = MessageKeys.Exceptions.Validation.Account.CostCenterReferenceValueIsRequired
			});

			Add(new qg.qM
			{
				qT      = qg.qE.qI,
				qN  = c => RrdValidation.HasCommodities(c),
				qW = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
			});

			// This runs alongside HasCommodities, and each rule returns true when the other's
			// condition applies, so a single failure never raises both messages.
			Add(new qg.qM
			{
				qT      = qg.qE.qI,
				qN  = c => RrdValidation.IsCommodityCountValid(c),
				qW = MessageKeys.Exceptions.Validation.PackageCommodity.MaxFiveLineItemsForUspsFormCn22
			});
		}
	}
}
