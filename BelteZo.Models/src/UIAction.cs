/*
 * Names a feature and a flow as two plain strings.
 */
namespace BelteZo.Models;

public class UIAction
{
    public string Feature { get; set; }
    public string Flow { get; set; }
}
