/*
 * Posts a request object as JSON to the back office address joined with a method name, then reads
 * the JSON answer, using web naming rules and enums written as names.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Presentation.Utils;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice;

public static class BackOfficeClient
{
    private static readonly HttpClient Http = new();
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

    public static async Task<T> PostAsync<T>(string method, object request)
    {
        // The answer comes after the caller has moved on, as over a network.
        await Task.Yield();
        // The address and method are simply joined, so the configured address needs its trailing
        // separator before names like co/lines.
        var response = await Http.PostAsJsonAsync(AppData.BackOfficeAddress + method, request, Options);
        // A failed status throws with the response body as the message, which the screens then
        // show.
        if (!response.IsSuccessStatusCode)
            throw new Exception(await response.Content.ReadAsStringAsync());

        return await response.Content.ReadFromJsonAsync<T>(Options);
    }
}
