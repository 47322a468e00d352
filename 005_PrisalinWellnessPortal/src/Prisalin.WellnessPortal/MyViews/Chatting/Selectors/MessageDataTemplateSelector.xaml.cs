/*
 * Picks the chat bubble view for each message in a list by its media type string and by whether
 * the message's sender is the signed-in provider. The constructor builds one DataTemplate per
 * media type and direction, and OnSelectTemplate returns one of these shared instances for each
 * item.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using LUMISOFT;
using LUMISOFT.MyWellnessPortal;

using Prisalin.WellnessPortal.Templates.MessagingTemplates.Audio;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Deleted;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Image;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Text;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.TextReply;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Video;

namespace Prisalin.WellnessPortal.MyViews.Chatting.Selectors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]

    public class MessageDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Fields come in incoming/outgoing pairs; the pair for a media type is chosen by MediaType
        /// and the side by comparing SenderID.
        /// </summary>
        DataTemplate _AudioDataIncoming;
        DataTemplate _AudioDataOutGoing;

        DataTemplate _VideoDataIncoming;
        DataTemplate _VideoDataOutGoing;

        DataTemplate _TextReplayOutGoing;
        DataTemplate _TextReplayInComing;

        DataTemplate _ImageOutGoing;
        DataTemplate _ImageInComing;

        DataTemplate _DeletedOutGoing;
        DataTemplate _DeletedInComing;

        DataTemplate _TextDataIncoming;
        DataTemplate _TextDataOutGoing;

        /// <summary>
        /// Templates are built once here, so every row reuses the same DataTemplate object, while
        /// each one creates a fresh view of its type per row.
        /// </summary>
        public MessageDataTemplateSelector()
        {
            _TextDataIncoming = new DataTemplate(typeof(TextDataIncoming));
            _TextDataOutGoing = new DataTemplate(typeof(TextDataOutGoing));

            _DeletedOutGoing = new DataTemplate(typeof(MessageDeletedOutGoing));
            _DeletedInComing = new DataTemplate(typeof(MessageDeletedInComing));

            _TextReplayInComing = new DataTemplate(typeof(TextReplayInComing));
            _TextReplayOutGoing = new DataTemplate(typeof(TextReplayOutGoing));

            _ImageInComing = new DataTemplate(typeof(ImageInComing));
            _ImageOutGoing = new DataTemplate(typeof(ImageOutGoing));

            _VideoDataIncoming = new DataTemplate(typeof(VideoDataIncoming));
            _VideoDataOutGoing = new DataTemplate(typeof(VideoDataOutGoing));

            _AudioDataIncoming = new DataTemplate(typeof(AudioDataIncoming));
            _AudioDataOutGoing = new DataTemplate(typeof(AudioDataOutGoing));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items that are not TeleMessenger get no template (null).
            var MessgeDetail = item as TeleMessenger;
            if (MessgeDetail == null)
                return null;

            // The provider id is parsed on every call, and Int64.Parse throws if the id text is
            // null, not numeric or out of the long range.
            long SenderId = Int64.Parse(MyWellness._ProviderAuthTokenDetail.Id);

            // The == comparison is exact and case-sensitive, so a value such as "text" falls
            // through to the final else.
            if (MessgeDetail.MediaType == "Text")
            {
                // With a provider id of "42", a message whose SenderID is 7 is incoming and one
                // whose SenderID is 42 is outgoing.
                if (MessgeDetail.SenderID != SenderId)
                    return _TextDataIncoming;
                else
                    return _TextDataOutGoing;
            }
            else if (MessgeDetail.MediaType == "Video")
            {
                if (MessgeDetail.SenderID != SenderId)
                    return _VideoDataIncoming;
                else
                    return _VideoDataOutGoing;
            }
            else if (MessgeDetail.MediaType == "Audio")
            {
                if (MessgeDetail.SenderID != SenderId)
                    return _AudioDataIncoming;
                else
                    return _AudioDataOutGoing;
            }
            else if (MessgeDetail.MediaType == "Image")
            {
                if (MessgeDetail.SenderID != SenderId)
                    return _ImageInComing;
                else
                    return _ImageOutGoing;
            }

            else if (MessgeDetail.MediaType == "Deleted")
            {
                if (MessgeDetail.SenderID != SenderId)
                    return _DeletedInComing;
                else
                    return _DeletedOutGoing;
            }
            else if (MessgeDetail.MediaType == "Reply")
            {
                // A MediaType of "Reply" gets the text-reply templates.
                if (MessgeDetail.SenderID != SenderId)
                    return _TextReplayInComing;
                else
                    return _TextReplayOutGoing;
            }
            else
            {
                // Any unrecognised MediaType, including null, is shown as outgoing text whoever
                // sent it.
                return _TextDataOutGoing;
            }
        }
    }
}
