using System.Net.Http;
using System.Net.Http.Json;
using System.Linq.Expressions;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using LorlaNor.Client;
using LorlaNor.Client.StateContainers;
using Agilx.Extensions;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;

namespace LorlaNor.Client
{
    /// <summary>
    /// Component class backing the shared imports; it has no members and renders nothing, so
    /// nothing else here depends on its body.
    /// </summary>
    public partial class _Imports
    {
    }
}
