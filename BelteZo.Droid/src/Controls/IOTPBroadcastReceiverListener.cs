/*
 * Callback contract that receives a code string through OnSMSRead.
 */
namespace BelteZo.Droid.Controls;

public interface IOTPBroadcastReceiverListener
{
    void OnSMSRead(string code);
}
