/*
 * Serializable display row for one balance entry, with preformatted title, usage and validity text
 * and Visibility values for its two markers.
 */
using System;
using System.Windows;

namespace CYSAVEX.Model
{
    [Serializable]
    public class BalanceModel : BaseModel
    {
        public string BalanceTitle { get; set; }

        public string UseCounts { get; set; }

        public string Validity { get; set; }

        public Visibility InEffect { get; set; }


        public Visibility WaitForUse { get; set; }

    }
}
