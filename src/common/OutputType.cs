/*
 * Two output formats, HTML and CSV, selected by a radio button pair on the settings page.
 */
namespace pecastarter.common
{
    public enum OutputType
    {
        HTML, CSV
    }
}
