/*
 * Checks the licence by matching this machine's MAC address against the user records in the
 * database. The constructor reads both the local MAC and the whole Users table once. CheckLicense
 * then looks the MAC up in that cached list and returns the licence kind with the demo start date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using easyMAP.Model;

namespace easyMAP.ViewModel
{
    public class MacManager
    {
        public string UserMAC { get; set; }
        public List<Context.Users> ListOfMacsFromDB = new List<Context.Users>();

        public MacManager()
        {
            UserMAC = GetUserMac();
            ListOfMacsFromDB = GetMacsFromDB();
        }     

        public Tuple<License, DateTime> CheckLicense()
        {
            using (Context.easymapdbEntities db = new Context.easymapdbEntities())
            {
                // PhysicalAddress.ToString gives uppercase hex with no separators, so only stored
                // MACs that upper-case to that same form match; the first matching user wins.
                var u = ListOfMacsFromDB.Where(p => p.Mac.ToUpper() == UserMAC).FirstOrDefault();

                if (u != null)
                {
                    // A demo user gets the stored start date, while a full licence returns
                    // default(DateTime).
                    if(u.IsDemo)
                        return new Tuple<License, DateTime>(License.Demo, (DateTime)u.DemoStartDate);                                   
                    else
                        return new Tuple<License, DateTime>(License.Full, new DateTime());                    
                }
            }
            // Returned when no stored MAC matches this machine.
            return new Tuple<License, DateTime>(License.None, new DateTime());
        }

        #region Getters        
        public string GetUserMac()
        {
            string mac = string.Empty;

            // Only the first interface, in enumeration order, that is Up supplies the MAC; if none
            // is up, the result is an empty string and matches no user.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up)
                {
                    mac += nic.GetPhysicalAddress().ToString();
                    break;
                }

            }
            return mac;
        }

        public List<Context.Users> GetMacsFromDB()
        {
            List<Context.Users> ListOfMacsFromDB = new List<Context.Users>();
            using (Context.easymapdbEntities db = new Context.easymapdbEntities())
            {
                foreach (var elem in db.Users.Select(p => p))
                {
                    ListOfMacsFromDB.Add(elem);
                }
            }
            return ListOfMacsFromDB;
        }
        #endregion        
    }
}
