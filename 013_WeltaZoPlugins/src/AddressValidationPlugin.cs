/*
 * Base for validation plugins that puts a store of saved corrections in front of an external
 * service. Validate returns a stored correction when one exists. Otherwise it asks the subclass's
 * GetCorrectionFromService and saves any non-null result. The storage methods are virtual and by
 * default go through AddressValidationGateway.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins
{
    public abstract class AddressValidationPlugin : IAddressValidationPlugin
    {
		public AddressValidationPlugin() { }

		/// <summary>
		/// By default the only supported country name is "United States". The method is virtual, so
		/// a derived plugin can return others.
		/// </summary>
		public virtual IEnumerable<string> GetSupportedCountryNames()
		{
			return new string[] { "United States" };
		}

		public virtual bool IsValidated(ShippingAddress address)
		{
			return AddressValidationGateway.GetCorrection(address) != null;
		}

		public virtual ShippingAddress GetSavedCorrection(ShippingAddress address)
		{
			return AddressValidationGateway.GetCorrection(address);
		}

		public virtual void SaveCorrection(ShippingAddress request, ShippingAddress response)
		{
			AddressValidationGateway.SaveCorrection(request, response);
		}

		/// <summary>
		/// Not virtual, so the order of lookup, service call and save is fixed. A null from the
		/// service is returned unchanged and nothing is saved.
		/// </summary>
		public ShippingAddress Validate(ShippingAddress address)
		{
			ShippingAddress savedCorrection = this.GetSavedCorrection(address);
			if (savedCorrection != null)
				return savedCorrection;

			ShippingAddress serviceCorrection = this.GetCorrectionFromService(address);
			if (serviceCorrection != null)
				this.SaveCorrection(address, serviceCorrection);
		
			return serviceCorrection;
		}

		protected abstract ShippingAddress GetCorrectionFromService(ShippingAddress address);
    }
}
