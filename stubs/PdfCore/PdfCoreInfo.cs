// Stand-in for the PDF SDK that 001's code is written over (outside code: the maker's own PDF core, which
// can't be had here). Only the members 001 calls are written; the work is handed on to served packages:
// PdfPig (reading), PDFsharp (writing) and Docnet.Core (rendering).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SelnoVo")]
[assembly: InternalsVisibleTo("Tests")]
