using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;

namespace App.Shipping.Support
{
    /// <summary>
    /// Selects accounts by a list of attribute/value pairs; an account must match every pair.
    /// </summary>
    internal class AccountFilter
    {
        public AccountFilter(IEnumerable<Account> accounts)
        {
            this.accounts = accounts;
        }

        private delegate AccountFilter.AccountPredicate AccountValueMatcher(string item);
        
        private delegate bool AccountComparison(string item, Account account);

        private delegate bool AccountPredicate(Account account);

        public List<Account> Filter(AccountFilterParameter[] filter)
        {
            return AccountFilter.Filter(this.accounts, filter);
        }

        /// <summary>
        /// Copies items into a new list; a null sequence throws.
        /// </summary>
        public static List<Account> Filter(IEnumerable<Account> items, AccountFilterParameter[] filter)
        {
            return AccountFilter.Filter(new List<Account>(items), filter);
        }

        public static List<Account> Filter(List<Account> items, AccountFilterParameter[] filter)
        {
            // With no filter, the same list instance comes back, not a copy, so changes through it
            // reach the caller's list.
            if (filter == null || filter.Length == 0)
            {
                return items;
            }

            List<Account> list = items;
            foreach (AccountFilterParameter filter2 in filter)
            {
                list = AccountFilter.FilterBy(list, filter2);
                // Stops early because later filters cannot add entries back to an empty list.
                if (list.Count == 0)
                {
                    break;
                }
            }

            return list;
        }
        
        private static List<Account> FilterBy(List<Account> items, AccountFilterParameter parameter)
        {
            // An attribute with no comparer matches nothing, which makes the whole Filter call
            // return an empty list.
            if (!AccountFilter.comparers.ContainsKey(parameter.AccountFilterAttribute))
            {
                return new List<Account>();
            }

            AccountFilter.AccountComparison comparer = AccountFilter.comparers[parameter.AccountFilterAttribute];
            return AccountFilter.FindMatches(items, comparer, parameter.AccountFilterValue);
        }

        public bool HasMatch(AccountFilterParameter parameter)
        {
            return AccountFilter.HasMatch(this.accounts, parameter);
        }

        public static bool HasMatch(IEnumerable<Account> items, AccountFilterParameter parameter)
        {
            return AccountFilter.HasMatch(new List<Account>(items), parameter);
        }

        public static bool HasMatch(List<Account> items, AccountFilterParameter parameter)
        {
            // As in FilterBy, an attribute with no comparer reports no match.
            if (!AccountFilter.comparers.ContainsKey(parameter.AccountFilterAttribute))
            {
                return false;
            }

            AccountFilter.AccountComparison comparer = AccountFilter.comparers[parameter.AccountFilterAttribute];
            return AccountFilter.HasMatch(items, comparer, parameter.AccountFilterValue);
        }

        private static bool HasMatch(List<Account> items, AccountFilter.AccountComparison comparer, string compareTo)
        {
            return items.Exists((Account account) => AccountFilter.CreateMatcher(comparer).Invoke(compareTo).Invoke(account));
        }

        private static List<Account> FindMatches(List<Account> items, AccountFilter.AccountComparison comparer, string compareTo)
        {
            return items.FindAll((Account account) => AccountFilter.CreateMatcher(comparer).Invoke(compareTo).Invoke(account));
        }

        private static AccountFilter.AccountValueMatcher CreateMatcher(AccountFilter.AccountComparison comparer)
        {
            // Curried form: the filter value is bound first, then each account is tested.
            return (string item) => (Account account) => comparer(item, account);
        }
        
        private static readonly Dictionary<AccountFilterAttribute, AccountFilter.AccountComparison> comparers;
        
        private readonly IEnumerable<Account> accounts;
        
        /// <summary>
        /// Built once per AppDomain. A new attribute needs a comparer here, or filters on it match
        /// nothing.
        /// </summary>
        static AccountFilter()
        {
            comparers = new Dictionary<AccountFilterAttribute, AccountFilter.AccountComparison>();
            // String attributes compare ignoring case; null on both sides counts as equal.
            AccountFilter.AccountComparison value = (string item, Account account) => string.Compare(account.SiteName, item, true) == 0;
            AccountFilter.AccountComparison value2 = (string item, Account account) => string.Compare(account.CarrierAbbreviation, item, true) == 0;
            AccountFilter.AccountComparison value3 = (string item, Account account) => string.Compare(account.AccountName, item, true) == 0;
            AccountFilter.AccountComparison value4 = (string item, Account account) => string.Compare(account.AccountNumber, item, true) == 0;
            AccountFilter.AccountComparison value5 = delegate (string item, Account account)
            {
                bool flag;
                // The value must parse as a bool ("true" or "false", any case); anything else
                // matches no account.
                return bool.TryParse(item, out flag) && account.IsDefault == bool.Parse(item);
            };
            AccountFilter.AccountComparison value6 = delegate (string item, Account account)
            {
                bool flag;
                return bool.TryParse(item, out flag) && account.IsActive == bool.Parse(item);
            };
            AccountFilter.comparers.Add(AccountFilterAttribute.SiteName, value);
            AccountFilter.comparers.Add(AccountFilterAttribute.CarrierAbbreviation, value2);
            AccountFilter.comparers.Add(AccountFilterAttribute.AccountName, value3);
            AccountFilter.comparers.Add(AccountFilterAttribute.AccountNumber, value4);
            AccountFilter.comparers.Add(AccountFilterAttribute.IsDefault, value5);
            AccountFilter.comparers.Add(AccountFilterAttribute.IsActive, value6);
        }
    }
}
