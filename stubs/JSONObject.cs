// Replacement for the JSONObject library, written from what the app calls; the parsing is handed on
// to System.Text.Json.
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement _oValue;

    public JSONObject(string szText)
    {
        using (JsonDocument oDocument = JsonDocument.Parse(szText))
        {
            _oValue = oDocument.RootElement.Clone();
        }
    }

    private JSONObject(JsonElement oValue)
    {
        _oValue = oValue;
    }

    /// <summary>
    /// Null when the value is not an object or has no such field.
    /// </summary>
    public JSONObject GetField(string szName)
    {
        JsonElement oField;
        return _oValue.ValueKind == JsonValueKind.Object && _oValue.TryGetProperty(szName, out oField) ? new JSONObject(oField) : null;
    }

    /// <summary>
    /// The value's JSON text as the message had it, so a string keeps its quotes.
    /// </summary>
    public override string ToString()
    {
        return _oValue.GetRawText();
    }
}
