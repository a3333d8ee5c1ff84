/*
 * Collects images keyed by image id and wraps them in an upload-images request for the carrier web
 * service, with the parent credential, the account's user credential, account and meter numbers
 * and a transaction id from ES(7). CreateRequest copies the list into a new array, so images added
 * later are absent from an earlier request.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument;
using WeltaZo.Integration.DataObjects.Management;
using System.Collections.Generic;
using System.Linq;
using FwsCredentials = cwp.FdxCredential;

namespace cxP
{
	internal class FwsUploadRequest
	{
		private readonly FwsCredentials credentials;
		private readonly FdxAccountProperties accountProperties;
		private readonly List<UploadImageDetail> images;

		public FwsUploadRequest(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties)
		{
			images = new List<UploadImageDetail>();
			credentials = fwsCredentials;
			this.accountProperties = accountProperties;
		}

		public UploadImagesRequest CreateRequest()
		{
			return new UploadImagesRequest()
			{
				WebAuthenticationDetail = new WebAuthenticationDetail()
				{
					ParentCredential = new WebAuthenticationCredential()
					{
						Key = credentials.Key,
						Password = credentials.Password
					},
					UserCredential = new WebAuthenticationCredential()
					{
						Key = accountProperties.FwsUserKey,
						Password = accountProperties.FwsUserPwd
					}
				},
				ClientDetail = new ClientDetail()
				{
					AccountNumber = accountProperties.FwsAccountNumber,
					MeterNumber = accountProperties.MeterNumber
				},
				TransactionDetail = new TransactionDetail()
				{
					CustomerTransactionId = Ex.IdentifierGenerator.ES(7)
				},
				Version = new VersionId(),
				Images = images.ToArray()
			};
		}

		/// <summary>
		/// A repeated id overwrites the stored bytes instead of adding a second entry, so each id
		/// appears once; adding id A twice leaves one entry holding the second image.
		/// </summary>
		public void AddImage(ImageId imageId, byte[] image)
		{
			var existingImage = images.FirstOrDefault(x => x.Id == imageId);
			if (existingImage != null)
			{
				existingImage.Image = image;
				return;
			}
			images.Add(new UploadImageDetail
			{
				Id = imageId,
				IdSpecified = true,
				Image = image
			});
		}

		/// <summary>
		/// The list is created in the constructor, so this is true once any image is added.
		/// </summary>
		public bool HasImages => images != null && images.Count() > 0;
	}
}
