/*
 * Builds anonymous objects shaped as request bodies for a help-desk API. One turns a contact
 * message into an inbound email case, and the other wraps file bytes as a Base64 text attachment.
 * Both return object, so the serializer that sends them decides the wire form.
 */
using System;
using NORDALIO.Core.BusinessLogic.Models.Views;

namespace NORDALIO.Core.BusinessLogic.Helpers.Mappers
{
    public static class DeskMapper
    {
        public static object ContactMessageModelToApiModel(this ContactMessageModel model)
        {
            // This one constant fills account, to and cc, so the case reads as mail sent to the
            // support inbox, while requester carries the sender's own address.
            const string emailAddress = "support@helpdesk.example";
            return new
            {
                type = "email",
                subject = model.Subject,
                group = new
                {
                    link = new
                    {
                        url = "/api/v2/groups/713074",
                        id = "group"
                    }
                },
                custom_fields = new
                {
                    direction = "in",
                    account = emailAddress,
                    requester = model.Email,
                    @to = emailAddress,
                    cc = emailAddress,
                    subject = model.Subject,
                    message = model.Message
                }
            };
        }

        public static object FileToDeskCreateAttachmentModel(byte[] bytes, string filename)
        {
            // The content type is fixed to plain text whatever the filename. The bytes are
            // Base64-encoded, so every 3 input bytes become 4 characters, for example 6 bytes give
            // 8 characters.
            return new
            {
                filename,
                contentType = "text/plain",
                content = Convert.ToBase64String(bytes)
            };
        }
    }
}
