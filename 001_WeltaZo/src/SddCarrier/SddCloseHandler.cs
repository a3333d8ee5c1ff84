using System;

using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;

using Bx;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using aLn;
#endif

namespace SddCarrier
{
	class SddCloseHandler : WeltaZo.CarrierCoreServices.ShipmentClose
	{
		protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
		{
			// Records the close first, then runs the day's allocation.
			aWt.SddCszConsolidation.ApplyConsolidationRates(account, closeNumber);
			AllocateCloses();
		}

		protected virtual void AllocateCloses()
		{
			//allocate SDD to all close packages for the day
			try
			{
				// Allocation errors are logged and swallowed so they never fail the close itself.
				using (var connection = new DatabaseClient(DataSources.WeltaZo))
				{
					connection.ExecuteScalarProcedure("pelreto_Allocate_Sdd_Close", null);
				}
			}
			catch (Exception ex)
			{
				var logger = new SimpleLogging();
				logger.Log(ex);
			}
		}
	}
}
