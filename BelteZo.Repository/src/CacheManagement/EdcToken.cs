/*
 * Plain data holder for an access token, its phone number and an environment.
 */
using System;

namespace BelteZo.Repository.CacheManagement
{
    public class EdcToken
    {
        #region Public Properties

        public string AccessToken { get; set; }

        public string PhoneNumber { get; set; }

        public string Environment { get; set; }

        #endregion
    }
}
