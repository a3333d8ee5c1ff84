/*
 * Passes a user's address-book changes and queries to UserAddressBookDataSource, adding a
 * first-time setup step and a duplicate check on the way in. Add initialises a user who has no
 * addresses, stamps HeaderID on the new entry and rejects a repeated LookupID. AddShip inserts
 * only when no id is given and no match exists. The other methods pass their arguments straight
 * through.
 */
using System;
using System.Data;

namespace WeltaZo.Web.Core.UserAddressBook
{
    public class UserAddressBookModifier
    {
        public static void Add(string userName, UserAddressBookInfo newAddress)
        {
            // A user with no stored addresses is set up in mode 1 before the insert, and the
            // header ID is read only after that call.
            if (!UserAddressBookDataSource.HasAddresses(userName))
            {
                UserAddressBookModifier.InitUser(userName, 1);
                newAddress.HeaderID = UserAddressBookDataSource.GetUABHeaderID(userName);
            }
            // This check runs after any setup above, so a throw here leaves that setup already
            // done and inserts nothing.
            if (UserAddressBookDataSource.GetDataByLookupID(userName, newAddress.LookupID) != null) {
                throw new ArgumentException("Address Already Exists.");
            }
            UserAddressBookDataSource.Insert(newAddress);
        }

        /// <summary>
        /// Initializes the user.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="mode">1 - Initial Setup (Standard)</param>
        public static void InitUser(string userName, int mode)
        {
            UserAddressBookDataSource.InitUser(userName, mode);
        }

        /// <summary>
        /// Used by the shipping api
        /// </summary>
        /// <param name="id"></param>
        /// <param name="userName"></param>
        /// <param name="address"></param>
        public static void AddShip(int? id, string userName, UserAddressBookInfo address)
        {
            // When an id is supplied nothing happens; this path also skips InitUser and HeaderID,
            // unlike Add.
            if (!id.HasValue)
            {
                UserAddressBookInfo existingAddress = UserAddressBookDataSource.GetDataByLookupID(userName, address.LookupID);
                // An existing match is left as it is and no error is raised, so repeat calls with
                // the same LookupID insert only once.
                if (existingAddress == null)
                {
                    UserAddressBookDataSource.Insert(address);
                }            
            }       
        }

        public static void Edit(int id, UserAddressBookInfo address)
        {
            UserAddressBookDataSource.UpdateById(id, address);
        }

        /// <summary>
        /// hasUAB is filled by the data source's Delete and returned to the caller unchanged.
        /// </summary>
        public static void Delete(int id, string userName, out string hasUAB)
        {
            UserAddressBookDataSource.Delete(id, userName, out hasUAB);
        }

        /// <summary>
        /// Returns Paged Data Filtered by User and User Filter
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="filter"></param>
        /// <param name="currentPage"></param>
        /// <param name="endPage"></param>
        /// <returns></returns>
        public static UserAddressBookPagedData FindWithFilter(string userName, string filter, int currentPage, int endPage)
        {
            return UserAddressBookDataSource.GetDataByUserNameFiltered(userName, filter, currentPage, endPage); 
        }

        public static void FillWithFilter(DataTable results, string userName, string filter, int currentPage, int endPage)
        {
            UserAddressBookDataSource.FillDataByUserNameFiltered(results, userName, filter, currentPage, endPage);
        }

        public static UserAddressBookInfo GetAddressById(int id)
        {
            return UserAddressBookDataSource.GetDataByID(id);
        }

        public static UserAddressBookInfo GetAddressByLookupId(string userName, string lookupId)
        {         
            return UserAddressBookDataSource.GetDataByLookupID(userName, lookupId);
        }
    }    
}
