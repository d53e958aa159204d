// Stand-in for the LorlaNor server: reference lists (Ppes, NoteCategories, DocumentTypes, AwardAmounts, ToolboxItems).
using LorlaNor.Shared.Models.AwardAmounts;
using LorlaNor.Shared.Models.DocumentTypes;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Models.Ppes;
using LorlaNor.Shared.Models.ToolboxItems;
using Telerik.DataSource;

namespace LorlaNor.Server.Api;

public static class ReferenceListsApi
{
	/// <summary>
	/// What every reference grid sends: the search, the inactive switch and the grid's request.
	/// </summary>
	public class GridFilter
	{
		public string SearchText { get; set; }
		public bool ShowInactive { get; set; }
		public DataSourceRequest DataSourceRequest { get; set; }
	}

	public static void MapReferenceLists(this IEndpointRouteBuilder api)
	{
		api.MapList<PpeEditModel>("Ppes", p => [p.Name], p => p.IsActive).MapSelector(p => p.Id, p => p.Name);
		api.MapList<NoteCategoryEditModel>("NoteCategories", c => [c.Name], c => c.IsActive).MapSelector(c => c.Id, c => c.Name);
		api.MapList<DocumentTypeEditModel>("DocumentTypes", d => [d.Name], d => d.IsActive).MapSelector(d => d.Id, d => d.Name);
		api.MapList<AwardAmountEditModel>("AwardAmounts", a => [a.Amount.ToString()], a => a.IsActive);
		api.MapGet("AwardAmounts/GetAmountsSelector", (Store store) => store.Set<AwardAmountEditModel>().Where(a => a.IsActive)
			.OrderBy(a => a.Amount).Select(a => new DropdownItem { Value = a.Amount.ToString(), Name = a.Amount.ToString() }));
		api.MapList<ToolboxItemEditModel>("ToolboxItems", t => [t.Name, t.Url], t => true);
		api.MapGet("ToolboxItems/GetAll", (Store store) => store.Set<ToolboxItemEditModel>().OrderBy(t => t.Order).ToList());
	}

	/// <summary>
	/// GetGrid, GetById, Add, Update and Delete of one list kept in the store; its records have a string Id.
	/// </summary>
	private static (IEndpointRouteBuilder Api, string Route, Func<T, bool> Active) MapList<T>(this IEndpointRouteBuilder api, string route, Func<T, string[]> text, Func<T, bool> active) where T : class
	{
		var idProperty = typeof(T).GetProperty("Id");
		string Id(T item) => (string)idProperty.GetValue(item);
		api.MapPost(route + "/GetGrid", (Store store, GridFilter filter) => Api.Grid(store.Set<T>()
			.Where(i => (filter.ShowInactive || active(i)) && Api.Matches(filter.SearchText, text(i))), filter.DataSourceRequest));
		api.MapGet(route + "/GetById", (Store store, string id) => Api.Found(store.Set<T>().FirstOrDefault(i => Id(i) == id)));
		api.MapPost(route + "/Add", (Store store, T model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			idProperty.SetValue(model, Store.NewId());
			store.Set<T>().Add(model);
			return Api.Id(Id(model));
		});
		api.MapPost(route + "/Update", (Store store, T model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			var index = store.Set<T>().FindIndex(i => Id(i) == Id(model));
			if (index < 0) return Api.Error("The record no longer exists.");
			store.Set<T>()[index] = model;
			return Api.Id(Id(model));
		});
		api.MapDelete(route + "/Delete", (Store store, string id) =>
		{
			store.Set<T>().RemoveAll(i => Id(i) == id);
			return Results.Ok();
		});
		return (api, route, active);
	}

	/// <summary>
	/// GetSelector: the active records by name.
	/// </summary>
	private static void MapSelector<T>(this (IEndpointRouteBuilder Api, string Route, Func<T, bool> Active) list, Func<T, string> id, Func<T, string> name)
		=> list.Api.MapGet(list.Route + "/GetSelector", (Store store) => store.Set<T>().Where(list.Active).OrderBy(name)
			.Select(i => new DropdownItem { Value = id(i), Name = name(i) }));
}
