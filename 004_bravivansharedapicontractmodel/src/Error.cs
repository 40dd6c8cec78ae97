/*
 * Error payload that holds a list of messages and a display flag, serialized with the messages
 * first and the flag second.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model
{
    [DataContract]
    public class Error
    {
        [DataMember(Order = 1)]
        public List<String> Errors { get; set; } = new List<string>();

        public Error()
        {
        }

        public Error(String error, bool isShow)
        {
            // The property initializer has already created the list, so the single message is
            // appended to it.
            this.Errors.Add(error);
            IsShow = isShow;
        }

        public Error(List<string> errors, bool isShow)
        {
            // Replaces the default list with the caller's instance, so the caller and this object
            // share one list.
            Errors = errors;
            IsShow = isShow;
        }

        [DataMember(Order = 2)]
        public bool IsShow { get; set; }
    }
}
