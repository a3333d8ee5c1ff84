/*
 * Collects images keyed by image id and builds an upload request that carries them with the parent
 * credential plus the user credential and client detail from the account. AddImage may be called
 * any number of times before Build, and each Build copies the current list into a new array.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Collections.Generic;
using System.Linq;
using ImageId = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId;
using UploadDocument = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument;

namespace WeltaZo.Carriers.Fxf
{
	class UploadImagesRequestBuilder
	{
		public UploadImagesRequestBuilder( cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties )
		{
			credentials = fwsCredentials;
			account = accountProperties;
			images = new List<UploadImageDetail>();
		}

		public UploadImagesRequest Build()
		{
			// The transaction id is the local time to the millisecond as 17 digits, so two
			// requests built in the same millisecond share an id.
			return new UploadImagesRequest() {
				WebAuthenticationDetail = new UploadDocument.WebAuthenticationDetail() {
					ParentCredential = new UploadDocument.WebAuthenticationCredential() {
						Key = credentials.Key,
						Password = credentials.Password
					},
					UserCredential = new UploadDocument.WebAuthenticationCredential() {
						Key = account.FwsUserKey,
						Password = account.FwsUserPwd
					}
				},
				TransactionDetail = new TransactionDetail(){
					CustomerTransactionId = DateTime.Now.ToString( "yyyyMMddHHmmssfff" )
				},
				ClientDetail = new ClientDetail() {
					AccountNumber = account.FwsAccountNumber,
					MeterNumber = account.MeterNumber
				},
				Version = new VersionId(),
				Images = images.ToArray()
			};
		}

		public void AddImage( ImageId imageId, byte[] image )
		{
			// An id already in the list has its image replaced, so each id appears at most once
			// and the last image added wins. IdSpecified must be true for the serializer to send
			// the id.
			var i = images.FirstOrDefault( x => x.Id == imageId );
			if( i != null ) {
				i.Image = image;
			} else {
				images.Add(
					new UploadImageDetail() {
						Id = imageId,
						IdSpecified = true,
						Image = image
					} );
			}
		}

		public bool HasImages => images != null && images.Count() > 0;

		private readonly cwp.FdxCredential credentials;
		private readonly FxfAccountProperties account;

		private List<UploadImageDetail> images;
	}
}
