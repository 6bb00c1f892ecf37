// Stand-in for Xamarin.Essentials Contacts: this machine has no address book, so the picker closes with no contact chosen.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ContactPhone
    {
        public string PhoneNumber { get; set; }
    }

    public class Contact
    {
        public string DisplayName { get; set; }

        public List<ContactPhone> Phones { get; set; } = new List<ContactPhone>();
    }

    public static class Contacts
    {
        /// <summary>
        /// Null, as when the user closes the picker.
        /// </summary>
        public static Task<Contact> PickContactAsync()
        {
            return Task.FromResult<Contact>(null);
        }
    }
}
