/*
 * Results of checking a device id. NoDevice is 0, so an unset value reads as NoDevice.
 */
namespace BelteZo.Models.User
{
	public enum DeviceIdValidationType
	{
		NoDevice,
		Valid,
		Invalid
	}
}
