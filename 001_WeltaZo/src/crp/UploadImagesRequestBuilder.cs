/*
 * Collects images keyed by ImageId and builds an upload-images request that carries them with
 * account credentials. AddImage may be called any number of times before BuildRequest. HasImages
 * lets callers skip building a request when nothing was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument;
using WeltaZo.Integration.DataObjects.Management;

namespace crp
{
    internal class UploadImagesRequestBuilder
    {
        private readonly cmb.cmx credentials;
        private readonly FxfAccountProperties account;
        /// <summary>
        /// Holds at most one entry per ImageId, because AddImage replaces the bytes of an existing
        /// entry instead of adding another.
        /// </summary>
        private readonly List<UploadImageDetail> images = new List<UploadImageDetail>();

        public UploadImagesRequestBuilder(cmb.cmx fwsCredentials, FxfAccountProperties accountProperties)
        {
            credentials = fwsCredentials;
            account = accountProperties;
        }

        /// <summary>
        /// The transaction id is the local time formatted to milliseconds, a 17-character digit
        /// string. Version takes the constructor defaults of the upload proxy's VersionId: service
        /// "cdus", version 11.0.0. ToArray copies the list, so images added later are not in this
        /// request. Replacing bytes for an existing id still changes the shared UploadImageDetail
        /// objects the request holds.
        /// </summary>
        public UploadImagesRequest BuildRequest()
        {
            return new UploadImagesRequest
            {
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential
                    {
                        Key = credentials.aLg,
                        Password = credentials.XL
                    },
                    UserCredential = new WebAuthenticationCredential
                    {
                        Key = account.FwsUserKey,
                        Password = account.FwsUserPwd
                    }
                },
                TransactionDetail = new TransactionDetail
                {
                    CustomerTransactionId = DateTime.Now.ToString("yyyyMMddHHmmssfff")
                },
                ClientDetail = new ClientDetail
                {
                    AccountNumber = account.FwsAccountNumber,
                    MeterNumber = account.MeterNumber
                },
                Version = new VersionId(),
                Images = images.ToArray()
            };
        }

        /// <summary>
        /// IdSpecified is set so that XmlSerializer writes Id.
        /// </summary>
        public void AddImage(ImageId imageId, byte[] image)
        {
            UploadImageDetail existing = images.FirstOrDefault(x => x.Id == imageId);
            if (existing != null)
            {
                existing.Image = image;
            }
            else
            {
                images.Add(new UploadImageDetail
                {
                    Id = imageId,
                    IdSpecified = true,
                    Image = image
                });
            }
        }

        /// <summary>
        /// True once at least one image has been added.
        /// </summary>
        public bool HasImages => images != null && images.Count() > 0;
    }
}
