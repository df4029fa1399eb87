using System.Runtime.Serialization;

namespace App_Code
{
    /// <summary>
    /// Top-level JSON shape with meta and response members.
    /// </summary>
    [DataContract]
    public class RootObject_MosqueNearby
    {
        [DataMember]
        public Meta_MosqueNearby meta { get; set; }

        [DataMember]
        public Response_MosqueNearby response { get; set; }
    }
}
