using System.Collections.Generic;

namespace BelteZo.Models.Configurations
{
	/// <summary>
	/// The navigation items for one role.
	/// </summary>
	public class UserRoleConfiguration
	{
		/// <summary>
		/// Gets or sets the role.
		/// </summary>
		/// <value>The role.</value>
		public string Role { get; set; }

		/// <summary>
		/// Gets or sets the bottom navigation.
		/// </summary>
		/// <value>The bottom navigation.</value>
		public IReadOnlyList<MainMenuItem> BottomNavigation { get; set; }
	}

	/// <summary>
	/// Role-based menus read from remote configuration. There are two keys, a default one and a nol
	/// variant.
	/// </summary>
	public class UserRolesConfiguration
	{
		/// <summary>
		/// The remote configuration key
		/// </summary>
		public static string RemoteConfigurationKey = "configurations_mobile_user_roles";

		/// <summary>
		/// The remote configuration key nol
		/// </summary>
		public static string RemoteConfigurationKeyNol = "configurations_mobile_user_roles_nol";

		/// <summary>
		/// Gets or sets the roles.
		/// </summary>
		/// <value>The roles.</value>
		public IReadOnlyList<UserRoleConfiguration> Roles { get; set; }
	}
}
