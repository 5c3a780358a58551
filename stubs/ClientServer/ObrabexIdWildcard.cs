// Stand-in for Obrabex.Sdx.ClientServer.CommonData's ObrabexIdWildcard (outside code that can't
// be had here): checks Switch IDs, user@domain, and their wildcard forms such as *@example.com.
using System.Text.RegularExpressions;

namespace Obrabex.Sdx.ClientServer.CommonData
{
    public static class ObrabexIdWildcard
    {
        private static readonly Regex Pattern = new Regex(
            @"^(\*|[A-Za-z0-9!#$%&'+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'+/=?^_`{|}~-]+)*)@(\*\.)?([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$");

        /// <summary>
        /// True for a well-formed Switch ID or wildcard; false for empty or malformed text.
        /// </summary>
        public static bool IsValid(string id)
        {
            return !string.IsNullOrEmpty(id) && Pattern.IsMatch(id.Trim());
        }
    }
}
