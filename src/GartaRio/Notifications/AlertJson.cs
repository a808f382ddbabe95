/*
 * Maps a JSON alert record onto typed properties and turns it into display text. Equality and
 * hashing use only the timestamp, extra data and type, so two records that differ only in UTC
 * timestamp or alert hash count as the same alert. The event description is built on first read of
 * EventInfo from the type, extra data and hash, then cached. Date, EventType, Details and ToString
 * all read through it, and ToString takes its column labels from the current LanguagePicker
 * instance.
 */
using System;
using Newtonsoft.Json;

namespace GartaRio.Notifications
{
    public class AlertJson
    {
        [JsonProperty("type")]
        public Int64 Type { get; set; }
        [JsonProperty("timestamp")]
        public UInt64 Timestamp { get; set; }
        [JsonProperty("utctimestamp")]
        public UInt64 UtcTimestamp { get; set; }
        [JsonProperty("extraData")]
        public string ExtraData { get; set; }
        [JsonProperty("alertHash")]
        public string AlertHash { get; set; }

        public override bool Equals(object obj) 
        {
            var pItem = obj as AlertJson;

            if (pItem == null)
            {
                return false;
            }

            // UtcTimestamp and AlertHash take no part in equality.
            if(pItem.Timestamp == this.Timestamp &&
               pItem.ExtraData == this.ExtraData &&
               pItem.Type == this.Type)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Builds the hash from the same three fields Equals compares, so equal alerts always
            // hash alike.
            return (this.Timestamp.ToString() + this.ExtraData + this.Type.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            string dateStr = Languages.LanguagePicker.getLanguage().GetString("AlertLog_dateColumn/Column");
            string eventTypeStr = Languages.LanguagePicker.getLanguage().GetString("AlertLog_eventTypeColumn/Column");
            string detailsStr = Languages.LanguagePicker.getLanguage().GetString("AlertLog_detailsColumn/Column");
            return String.Format("{0}: {1}, {2} : {3}, {4} : {5}",
                                  dateStr, Date, eventTypeStr, EventInfo.getEventType(), detailsStr, EventInfo.getDetails());
        }

        private VeldeRen.EventInfo.EventInfoInterface eventInfo;
        public VeldeRen.EventInfo.EventInfoInterface EventInfo
        {
            get
            {
                if (eventInfo != null)
                {
                    return eventInfo;
                }
                else
                {
                    // Type is cast to AlertTypes as is, and the result is kept, so later changes
                    // to Type, ExtraData or AlertHash don't rebuild it.
                    eventInfo = VeldeRen.EventInfo.EventFactory.getEventInfo((AlertTypes)Type, ExtraData, AlertHash);
                    return eventInfo;
                }
            }
        }

        public string Date
        {
            get
            {
                // Timestamp counts milliseconds from 1970-01-01; for example 86400000 gives
                // 1970-01-02. The result has an unspecified DateTime kind and is formatted with
                // the current culture.
                DateTime d = new DateTime(1970, 1, 1);
                d = d.AddMilliseconds(this.Timestamp);
                return d.ToString();
            }
        }

        public string EventType
        {
            get
            {
                return this.EventInfo.getEventType();
            }

            // Assignments are discarded; the getter always answers from EventInfo.
            set
            {
            }
        }

        public string Details
        {
            get
            {
                return this.EventInfo.getDetails();
            }
        }

        
    }
}
