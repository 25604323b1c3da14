/*
 * Forwards user-address lookups, inserts, edits, default-flag updates and deletes to
 * UserAddressService. Each method builds a new service and returns its answer unchanged, so
 * nothing in this layer keeps the default flags consistent across a user's addresses by itself.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class UserAddressManager
    {
        /// <summary>
        /// The user is an int id here, as in FavoritesManager.
        /// </summary>
        public DataTable GetUserAddressByUser(int user)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.GetUserAddressByUser(user);
        }

        public DataTable GetDefaultUserAddressByUser(int user)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.GetDefaultUserAddressByUser(user);
        }

        public DataTable GetUserAddressById(int id)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.GetUserAddressById(id);
        }

        public bool AddUserAddress(UserAddress userAddress)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.AddUserAddress(userAddress);
        }

        /// <summary>
        /// ModifyUserAddressIsDefaultByUser and ModifyUserAddressIsDefaultById are two separate
        /// service calls with nothing joining them here. If a caller uses both to move a default,
        /// the order of the calls and any failure between them are the caller's to handle.
        /// </summary>
        public bool ModifyUserAddressIsDefaultByUser(int user, int isDefault)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.ModifyUserAddressIsDefaultByUser(user,isDefault);
        }

        public bool ModifyUserAddressIsDefaultById(int id, int isDefault)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.ModifyUserAddressIsDefaultById(id, isDefault);
        }

        public bool ModifyUserAddress(UserAddress userAddress)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.ModifyUserAddress(userAddress);
        }

        public bool DeleteUserAddress(int id)
        {
            UserAddressService userAddressService = new UserAddressService();
            return userAddressService.DeleteUserAddress(id);
        }
    }
}
