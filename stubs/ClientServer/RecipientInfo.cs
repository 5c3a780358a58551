// Stand-in for Obrabex.Sdx.ClientServer.CSLib.cp.v1's RecipientInfo (outside code that can't be
// had here): one recipient, its address (Filter) and display name.
namespace Obrabex.Sdx.ClientServer.CSLib.cp.v1
{
    public class RecipientInfo
    {
        public RecipientInfo()
        {
        }

        public RecipientInfo(string filter, string displayName)
        {
            Filter = filter;
            DisplayName = displayName;
        }

        public string DisplayName { get; set; }

        /// <summary>
        /// The recipient's address.
        /// </summary>
        public string Filter { get; set; }
    }
}
