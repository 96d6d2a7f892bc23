/*
 * Gives two fixed numeric values: 0 for system and 1 for msg.
 */
using CYSAVEX.Common;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.Helper
{
    public enum PlayerEnum
    {
        system = 0,
        msg = 1
    }
}
