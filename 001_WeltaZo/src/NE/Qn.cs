using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace NE
{
	/// <summary> A surcharge request that adds no surcharges of its own. </summary>
  internal class Qn : ISpecialServiceCalculator 
  {
    	/// <summary> Information describing the service. </summary>
		protected readonly ServiceInfo MT;
		
		/// <summary> Information describing the package. </summary>
		protected readonly PackageInfo Qj;
		
		/// <summary> Information describing from. </summary>
		protected readonly AddressInfo NG;
		
		/// <summary> Information describing to. </summary>
		protected readonly AddressInfo NH;

    	/// <summary> List of information describing the special services. </summary>
    	protected readonly List<SpecialServiceInfo> Qo;
    	
    	/// <summary> The scope. </summary>
    	protected readonly PackageSurchargeScope Qp;

    	/// <summary> Initializes a new instance of the class. </summary>
    	/// <param name="serviceInfo"> Information describing the service. </param>
    	/// <param name="packageInfo"> Information describing the package. </param>
    	/// <param name="shipFrom"> from. </param>
    	/// <param name="shipTo"> to. </param>
    	/// <param name="specialServiceInfoList"> List of special service information. </param>
    	/// <param name="scope"> The scope. </param>
    	public Qn(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope) {
      		// References are kept as given, so later changes the caller makes to these objects are
      		// visible here.
      		MT = serviceInfo;
      		Qj = packageInfo;
      		NG = shipFrom;
      		NH = shipTo;
      		Qo = specialServiceInfoList;
      		Qp = scope;
    	}

    	/// <summary> Gets the surcharges for the given shipment; none by default. </summary>
    	/// <param name="shipDate"> Date of the ship. </param>
    	/// <param name="isResidential"> true if this package is residential, false if not. </param>
    	/// <param name="surcharges"> The surcharges. </param>
    	/// <returns> An empty list of surcharges. </returns>		
		public virtual List<SpecialServiceInfo> GetApplicableSpecialServices(DateTime shipDate, bool isResidential, IEnumerable<SpecialServiceInfo> surcharges) {
			return new List<SpecialServiceInfo>();
		}

    	/// <summary> Gets the surcharges for the given ship date; none by default. </summary>
    	/// <param name="shipDate"> Date of the ship. </param>
    	/// <returns> An empty list of surcharges. </returns>    	
    	public virtual List<SpecialServiceInfo> GetSpecialServices(DateTime shipDate) {
      		return new List<SpecialServiceInfo>();
    	}

		/// <summary> Creates a surcharge for the given special service. </summary>
		/// <param name="item"> The item. </param>
		/// <returns> A surcharge. </returns>
    	protected virtual SpecialServiceInfo Qq(SpecialService item) {
    		// The surcharge type defaults to "P". Only special services of type SpecialService are
    		// marked "S". The other four arguments are always null here.
    		var surcharge = new SpecialServiceInfo(item.SpecialServiceName, null, null, null, null)
			{MoneyApplies = "P"};
			if (item.SpecialServiceType == SpecialServiceType.SpecialService) {
      			surcharge.MoneyApplies = "S";
    		}
    		return surcharge;    		
    	}
  	}
}
