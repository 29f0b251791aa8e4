/*
 * Holds the subject, email address and text of a contact message, with no checks.
 */
namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    public class ContactMessageModel
    {
        public string Subject { get; set; }
        public string Email { get; set; }
        public string Message { get; set; }
    }
}
