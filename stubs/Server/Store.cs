// Stand-in for the LorlaNor server's database: every list lives in memory and starts from a small seed.
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Constants.Features;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Models.AccountTypes;
using LorlaNor.Shared.Models.Features;
using LorlaNor.Shared.Models.Tenants;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server;

public class Store
{
	public const string TenantId = "9b1f3c52-6a7e-4d2b-9c1e-5f0a7d3e2b61";
	private readonly Dictionary<Type, object> _sets = new();

	/// <summary>
	/// The list of one kind of record; a kind nobody has stored yet starts empty.
	/// </summary>
	public List<T> Set<T>()
	{
		if (!_sets.TryGetValue(typeof(T), out var set))
			_sets[typeof(T)] = set = new List<T>();
		return (List<T>)set;
	}

	public static string NewId() => Guid.NewGuid().ToString();

	public Store()
	{
		Set<TenantEditModel>().Add(new TenantEditModel { Id = TenantId, Name = "Lorla Trucking" });
		Set<UserEditModel>().AddRange(new[]
		{
			new UserEditModel { Id = DefaultUsers.SystemAdminUser.Id, FirstName = DefaultUsers.SystemAdminUser.FirstName, LastName = DefaultUsers.SystemAdminUser.LastName, Email = DefaultUsers.SystemAdminUser.UserName, AccountType = AccountType.SystemAdmin },
			new UserEditModel { Id = NewId(), FirstName = "Tess", LastName = "Admin", Email = "tenantadmin@company.example", AccountType = AccountType.TenantAdmin, TenantId = TenantId },
			new UserEditModel { Id = NewId(), FirstName = "Dana", LastName = "Dispatch", Email = "dispatcher@company.example", AccountType = AccountType.Dispatcher, TenantId = TenantId },
			new UserEditModel { Id = NewId(), FirstName = "Drew", LastName = "Driver", Email = "driver@company.example", AccountType = AccountType.Driver, TenantId = TenantId },
		});
		foreach (var user in Set<UserEditModel>())
			user.ProfileImageUrl = "/images/user_placeholder.png";
		Set<FeatureEditModel>().AddRange(new[] { FeaturesType.Documents, FeaturesType.Photos, FeaturesType.MultiTenancy }
			.Select(name => new FeatureEditModel { Id = NewId(), Name = name, IsEnabled = true }));
		var all = new List<string> { Permissions.Project.ViewFeature, Permissions.Project.EditFeature };
		Set<AccountTypeEditModel>().AddRange(new[] { AccountType.SystemAdmin, AccountType.TenantAdmin, AccountType.Dispatcher, AccountType.Driver }
			.Select(name => new AccountTypeEditModel { Id = NewId(), Name = name, PermissionsAllowed = all.ToList(), PermissionsDefaulted = name == AccountType.Driver ? new() : all.ToList() }));
	}
}
