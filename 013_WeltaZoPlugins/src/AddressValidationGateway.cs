/*
 * Stores and looks up address corrections in two tables over OLE DB. A request row is keyed by the
 * original address key, and response rows are keyed by the corrected address key and linked to the
 * request by RequestId. SaveCorrection writes a request/response pair in one batched command,
 * GetCorrection reads a corrected address back by either key, and the two Exists methods count
 * rows for one key. Every method opens and disposes its own connection, built from the connection
 * string captured once by the static constructor. AddressValidationPlugin's default methods go
 * through GetCorrection and SaveCorrection.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Reflection;

namespace WeltaZo.Plugins
{
	internal sealed class AddressValidationGateway
	{
		/// <summary>
		/// Read once from Connections.WeltaZo when the type is first used. Later configuration
		/// changes are not seen, and a missing connection name leaves this null.
		/// </summary>
		private static readonly string connectionString;

		/// <summary>
		/// The private constructor means the class is used only through its static methods.
		/// </summary>
		private AddressValidationGateway() { }

		static AddressValidationGateway()
		{
			connectionString = Connections.WeltaZo;
		}

		/// <summary>
		/// Returns the saved corrected address, or null when no row matches. Both placeholders
		/// receive address.AddressKey. The first half of the union matches when that key is a saved
		/// request key, and the second half matches when it is a saved response key, so an already
		/// corrected address finds its own row. Only the first row read is used.
		/// </summary>
		public static ShippingAddress GetCorrection(ShippingAddress address)
		{
			#region Selection Query
			const string selection = @"
							select 
								resp.customer,
								resp.company,
								resp.contact,
								resp.addressline1,
								resp.addressline2,
								resp.addressline3,
								resp.city,
								resp.state,
								resp.postalcode,
								resp.country,
								resp.phonenumber,
								resp.faxnumber,
								resp.emailaddress,
                                coalesce(resp.isresidential,0) as IsResidential,
                                coalesce(resp.ispobox,0) as IsPoBox
							from 
								rstAddressValidationResponse resp
								inner join rstAddressValidationRequest req on req.RequestId = resp.RequestId
							where
								requestkey = ?
							union
							select 
								customer,
								company,
								contact,
								Addressline1,
								addressline2,
								addressline3,
								city,
								state,
								postalcode,
								country,
								phonenumber,
								faxnumber,
								emailaddress,
                                coalesce(isresidential,0) as IsResidential,
                                coalesce(ispobox,0) as IsPoBox
							from 
								rstAddressValidationResponse
							where 
								responsekey = ?
						";
			#endregion

			ArrayList errors = new ArrayList();

			using (OleDbConnection connection = new OleDbConnection(AddressValidationGateway.connectionString))
			using (OleDbCommand command = new OleDbCommand(selection, connection))
			{
				// OLE DB binds ? placeholders by position, not by name. These two values must
				// therefore stay in the same order as the placeholders in the query, and the
				// parameter names play no part in binding.
				command.Parameters.AddWithValue("@requestKey", address.AddressKey);
				command.Parameters.AddWithValue("@resonseKey", address.AddressKey);

				connection.Open();

				using (OleDbDataReader reader = command.ExecuteReader())
				{
					// No row for either key means there is no saved correction. IsValidated and
					// Validate treat this null as "not yet validated".
					if (!reader.Read())
						return null;

					// The flag columns are coalesced to 0 in SQL, so the (int) unboxing expects an
					// Int32. Convert.ToBoolean then maps 0 to false and any other number to true.
					ShippingAddress correction = new ShippingAddress()
					{
						CustomerName = reader["Customer"].ToString(),
						CompanyName = reader["Company"].ToString(),
						AddressLine1 = reader["AddressLine1"].ToString(),
						AddressLine2 = reader["AddressLine2"].ToString(),
						AddressLine3 = reader["AddressLine3"].ToString(),
						City = reader["City"].ToString(),
						State = reader["State"].ToString(),
						PostalCode = reader["PostalCode"].ToString(),
						CountryName = reader["Country"].ToString(),
						PhoneNumber = reader["phonenumber"].ToString(),
						FaxNumber = reader["faxnumber"].ToString(),
						EmailAddress = reader["emailAddress"].ToString(),
						IsResidential = Convert.ToBoolean((int)reader["IsResidential"]),
						IsPoBox = Convert.ToBoolean((int)reader["IsPoBox"])
					};

					return correction;
				}
			}

		}

		/// <summary>
		/// Writes nothing unless both addresses pass CanSave. The batch first removes any earlier
		/// request row with the same key and its responses. It then inserts the new request and
		/// finally inserts the response, which takes its RequestId from the request row.
		/// </summary>
		public static void SaveCorrection(ShippingAddress request, ShippingAddress response)
		{
			if (!AddressValidationGateway.CanSave(request)) return;
			if (!AddressValidationGateway.CanSave(response)) return;

			#region Save Query
			// The batch has 39 positional placeholders: 2 for the first deletes, 17 for the
			// request insert, 2 for the response delete, 17 for the response values and 1 for the
			// final requestkey filter. The AddWithValue calls below must match this order one for
			// one.
			const string save = @"
								delete rstAddressValidationResponse 
								from 
									rstAddressValidationResponse resp
									inner join rstAddressValidationRequest req on resp.RequestId = req.RequestId
								where 
									RequestKey = ?
								;
								delete from rstAddressValidationRequest where RequestKey = ?
								;
								insert rstAddressValidationRequest
								(
									RequestKey,
									customer,
									company,
									contact,
									Addressline1,
									addressline2,
									addressline3,
									city,
									state,
									postalcode,
									country,
									phonenumber,
									faxnumber,
									emailaddress,
                                    isresidential,
                                    ispobox,
									modifiedDate
								)
								select
									?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?
                             ;
                                delete rstAddressValidationResponse 
								from 
									rstAddressValidationResponse resp
									inner join rstAddressValidationRequest req on resp.RequestId = req.RequestId
								where 
									RequestKey = ? and ResponseKey = ?
								;
								insert rstAddressValidationResponse (
									requestid,
									responseKey,
									customer,
									company,
									contact,
									Addressline1,
									addressline2,
									addressline3,
									city,
									state,
									postalcode,
									country,
									phonenumber,
									faxnumber,
									emailaddress,
                                    isresidential,
                                    ispobox,
									modifiedDate
								)
								select 	requestid,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?
								from 
									rstAddressValidationRequest
								where requestkey=?
                                ;
							";
			#endregion

			// Any exception from connecting, binding or executing is caught and dropped. A caller
			// such as Validate therefore gets no signal about whether the rows were written.
			try
			{
				using (OleDbConnection connection = new OleDbConnection(AddressValidationGateway.connectionString))
				{
					OleDbCommand save1 = new OleDbCommand(save, connection);

					// delete existing data
					save1.Parameters.AddWithValue("@DeleteRespAddressKey", request.AddressKey);
					save1.Parameters.AddWithValue("@DeleteReqAddressKey", request.AddressKey);

					// Request
					save1.Parameters.AddWithValue("@AddressKey", request.AddressKey);
					save1.Parameters.AddWithValue("@customer", request.CustomerName);
					save1.Parameters.AddWithValue("@company", request.CompanyName);
					save1.Parameters.AddWithValue("@contact", request.ContactName);
					save1.Parameters.AddWithValue("@AddressLine1", request.AddressLine1);
					save1.Parameters.AddWithValue("@AddressLIne2", request.AddressLine2);
					save1.Parameters.AddWithValue("@AddressLine3", request.AddressLine3);
					save1.Parameters.AddWithValue("@city", request.City);
					save1.Parameters.AddWithValue("@state", request.State);
					save1.Parameters.AddWithValue("@postalcode", request.PostalCode);
					save1.Parameters.AddWithValue("@country", request.CountryName);
					save1.Parameters.AddWithValue("@phonenUmber", request.PhoneNumber);
					save1.Parameters.AddWithValue("@faxnumber", request.FaxNumber);
					save1.Parameters.AddWithValue("@emailAddress", request.EmailAddress);
					save1.Parameters.AddWithValue("@IsResidential", request.IsResidential);
					save1.Parameters.AddWithValue("@IsPoBox", request.IsPoBox);
					// DateTime.Now is local time and is read separately here and for the response,
					// so the two stamps can differ slightly.
					save1.Parameters.AddWithValue("@modifiedDate", DateTime.Now);

					// delete existing data
					save1.Parameters.AddWithValue("@DeleteRequestAddressKeyB", request.AddressKey);
					// These two values fill the RequestKey = ? and ResponseKey = ? filter of the
					// second response delete.
					save1.Parameters.AddWithValue("@DeleteResponseAddressKeyB", response.AddressKey);

					// Response
					save1.Parameters.AddWithValue("@ResponseAddressKey", response.AddressKey);
					save1.Parameters.AddWithValue("@Responsecustomer", response.CustomerName);
					save1.Parameters.AddWithValue("@Responsecompany", response.CompanyName);
					save1.Parameters.AddWithValue("@Responsecontact", response.ContactName);
					save1.Parameters.AddWithValue("@ResponseAddressLine1", response.AddressLine1);
					save1.Parameters.AddWithValue("@ResponseAddressLIne2", response.AddressLine2);
					save1.Parameters.AddWithValue("@ResponseAddressLine3", response.AddressLine3);
					save1.Parameters.AddWithValue("@Responsecity", response.City);
					save1.Parameters.AddWithValue("@Responsestate", response.State);
					save1.Parameters.AddWithValue("@Responsepostalcode", response.PostalCode);
					save1.Parameters.AddWithValue("@Responsecountry", response.CountryName);
					save1.Parameters.AddWithValue("@ResponsephoneNumber", response.PhoneNumber);
					save1.Parameters.AddWithValue("@Responsefaxnumber", response.FaxNumber);
					save1.Parameters.AddWithValue("@ResponseemailAddress", response.EmailAddress);
					save1.Parameters.AddWithValue("@ResponseIsResidential", response.IsResidential);
					save1.Parameters.AddWithValue("@ResponseIsPoBox", response.IsPoBox);
					save1.Parameters.AddWithValue("@ResponsemodifiedDate", DateTime.Now);
					save1.Parameters.AddWithValue("@Responserequestkey", response.AddressKey);

					// The connection is opened only after every parameter is bound, and the whole
					// batch runs in a single ExecuteNonQuery.
					connection.Open();
					save1.ExecuteNonQuery();
				}
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// Checks each public ShippingAddress property that carries ShippingAddressFieldAttribute
		/// against that attribute's limits, so values too long for their limit are never sent. For
		/// example, a State of "ILL" is 3 characters against MaxLength 2, so this returns false and
		/// SaveCorrection writes nothing. Properties without the attribute, such as ReferenceNumber
		/// and the two flags, are not checked.
		/// </summary>
		private static Boolean CanSave(ShippingAddress address)
		{
			if (address == null)
				return false;

			// Reflection runs on every call. The limits come from the property declarations, not
			// from the instance.
			PropertyInfo[] pInfos = typeof(ShippingAddress).GetProperties();
			foreach (PropertyInfo p in pInfos)
			{
				ShippingAddressFieldAttribute attribute = Attribute.GetCustomAttribute(
					p,
					typeof(ShippingAddressFieldAttribute)) as ShippingAddressFieldAttribute;

				if (attribute != null)
				{
					object propertyValue = p.GetValue(address, null);
					// The shown getters replace null with an empty string, so this check passes
					// for them and the length check decides.
					if (propertyValue == null && !attribute.Nullable)
						return false;

					// Length is taken from ToString, so an empty value (length 0) always fits.
					if (propertyValue.ToString().Length > attribute.MaxLength)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Reports whether a request row exists for the address key. A null or DBNull scalar counts
		/// as no row.
		/// </summary>
		public static bool RequestAddressExists(ShippingAddress address)
		{
			string query = "Select Count(1) from rstAddressValidationRequest where RequestKey = ?";

			using (OleDbConnection connection = new OleDbConnection(AddressValidationGateway.connectionString))
			using (OleDbCommand command = new OleDbCommand(query, connection))
			{
				command.Parameters.AddWithValue("@RequestAddressKey", address.AddressKey);
				connection.Open();
				object retVal = command.ExecuteScalar();
				if (retVal == null || retVal == DBNull.Value)
					return false;

				return Convert.ToInt32(retVal) > 0;
			}
		}

		/// <summary>
		/// Works like RequestAddressExists, but counts response rows keyed by the corrected address
		/// key.
		/// </summary>
		public static bool ResponseAddressExists(ShippingAddress address)
		{
			string query = "Select Count(1) from rstAddressValidationResponse where ResponseKey = ?";

			using (OleDbConnection connection = new OleDbConnection(AddressValidationGateway.connectionString))
			using (OleDbCommand command = new OleDbCommand(query, connection))
			{
				command.Parameters.AddWithValue("@ResponseAddressKey", address.AddressKey);
				connection.Open();
				object retVal = command.ExecuteScalar();
				if (retVal == null || retVal == DBNull.Value)
					return false;

				return Convert.ToInt32(retVal) > 0;
			}
		}
	}
}
