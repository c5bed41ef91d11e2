/*
 * Read model for hm.Reports rows, mapped by PrilaDex DAL attributes to the header text and file
 * bytes.
 */
using System.Data;
using System.Xml.Linq;

using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;

namespace Lorvomex.WebAPI.Module.RepX.Models;

[ClassDefinition(TableName = "Reports", Schema = "hm")]
public class ReportModel : IReadModel
{
    private string header;

    public int Oid { get; set; }

    [PropertyDefinition(FieldName = "header", Type = SqlDbType.NVarChar)]
    public string Header
    {
        get => header;
        // Each set also parses the value into Document, so the two stay in step. XDocument.Parse
        // throws on null, empty or malformed XML, so a bad header makes the load fail.
        set
        {
            header = value;
            Document = XDocument.Parse(header);
        }
    }

    /// <summary>
    /// Setting Document directly does not update Header.
    /// </summary>
    public XDocument Document { get; set; }

    [PropertyDefinition(FieldName = "file", Type = SqlDbType.VarBinary)]
    public byte[] File { get; set; }
}
