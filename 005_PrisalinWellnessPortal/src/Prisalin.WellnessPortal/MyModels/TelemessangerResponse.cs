/*
 * Models a chat message API reply as nested layers: a root with a success flag, then a response
 * with an ID, then action details whose Value carries the TeleMessenger. It also declares a flat
 * message row type and a document-group view model.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// These properties have no JsonProperty attributes, so Json.NET binds them to JSON keys by
    /// property name.
    /// </summary>
    public class Value
    {
        public int mid { get; set; }
        public string messageid { get; set; }
        public int chatroomid { get; set; }
        public int senderid { get; set; }
        public int receiverid { get; set; }
        public DateTime dated { get; set; }
        public bool isreaad { get; set; }
        public string mediatype { get; set; }
        public object message { get; set; }
        public string documentextension { get; set; }
    }

    public class ActionDetailsTelemessanger
    {
        public object UrlHelper { get; set; }
        public string ActionName { get; set; }
        public object ControllerName { get; set; }
        public RouteValues RouteValues { get; set; }
        /// <summary>
        /// Value here is of type TeleMessenger, not the Value class declared above.
        /// </summary>
        public TeleMessenger Value { get; set; }
        public List<object> Formatters { get; set; }
        public List<object> ContentTypes { get; set; }
        public object DeclaredType { get; set; }
        public int StatusCode { get; set; }
    }

    public class TelemessangerResponse
    {
        public ActionDetailsTelemessanger ActionDetails { get; set; }
        public int ID { get; set; }
    }

    public class TelemessangerResRoot
    {
        public bool Successful { get; set; }
        public object ErrorMessage { get; set; }
        public TelemessangerResponse Response { get; set; }
    }

    /// <summary>
    /// Only DocumentCount raises PropertyChanged, so bound views refresh when the count changes but
    /// not when the other properties are set.
    /// </summary>
    public class DocumentGroupDetail : BaseViewModel
    {
        private int _DocumentCount;
        public DocumentGroupDetail()
        {
        }

        public int? DocumentCatID { get; set; }
        public int DocumentCount { get => _DocumentCount; set { _DocumentCount = value; OnPropertyChanged("DocumentCount"); } }
        public string DocumentName { get; set; }
        public long DocumentTypeID { get; set; }
    }

}
