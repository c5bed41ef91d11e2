using System;
using System.Drawing;
using System.Runtime.Caching;
using AutoMapper;
using PrilaDex.Common.Business.Interfaces.Ksef;
using PrilaDex.Common.Tools;
using PrilaDex.Handel.Interfaces.Repositories;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using Lorvomex.WebAPI.Module.RepX.Exceptions;
using Lorvomex.WebAPI.Module.RepX.Models.DTO;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    /// <summary>
    /// Implementacja serwisu obsługującego drukowanie efaktur - XML i kody QR, wyliczane raz oraz zapisane w pamięci na czas wydruku dokumentu
    /// </summary>
    public class KsefPrintService : ValidationService, IKsefPrintService
    {
        private readonly IKsefDocumentXmlRepository _ksefDocumentXmlRepository;
        private readonly IKsefQrCodeUrlGenerator _ksefQrCodeUrlGenerator;
        /// <summary>
        /// MemoryCache.Default is shared by the whole process, so keys carry the document id to
        /// keep documents apart across instances and requests.
        /// </summary>
        private readonly MemoryCache _cache;
        private readonly IMapper _mapper;
        private readonly IHmfConnectionPool _hmfConnectionPool;
        /// <summary>
        /// Generated on first use without a file name, then reused by this instance, so later calls
        /// overwrite the same temp file.
        /// </summary>
        private string _ksefQRPrintFilePath;
        private const string CacheKsefDocumentKey = "KsefDocument";
        private const string CacheDocumentQRLinkKey = "DocumentQRLink";
        private const string CacheCertificateQRLinkKey = "CertificateQRLink";

        private const int LabelXMargin = 4;
        private const int LabelYMargin = 4;
        private const int LabelFontSize = 14;
        private const string LabelFontName = "Arial";
        private const int QRCodeResolutionInPx = 300;

        public KsefPrintService(IKsefDocumentXmlRepository ksefDocumentXmlRepository, IKsefQrCodeUrlGenerator ksefQrCodeUrlGenerator, IMapper mapper, IHmfConnectionPool hmfConnectionPool)
        {
            _ksefDocumentXmlRepository = ksefDocumentXmlRepository;
            _ksefQrCodeUrlGenerator = ksefQrCodeUrlGenerator;
            _cache = MemoryCache.Default;
            _ksefQRPrintFilePath = null;
            _mapper = mapper;
            _hmfConnectionPool = hmfConnectionPool;
        }


        /// <summary>
        /// Zwraca adres do podglądu dla weryfkacji faktury
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public string GetDocumentQRLink(int documentId)
        {
            // sprawdź czy w cache jest URL lub wyjątek zapisany dla tego dokument
            var documentQRLink = CacheGetLink(documentId, CacheDocumentQRLinkKey);
            // A cached exception is rethrown inside CacheGetLink. An empty string is never cached,
            // so a document without KSeF data is checked again on every call.
            if (!string.IsNullOrEmpty(documentQRLink)) // jeśli jest to mamy wynik lub został wyrzucony wyjątek - w obu przypadkach nie próbujemy obliczać URL
            {
                return documentQRLink;
            }

            try
            {
                // pobierz dokument z cache, a jak go nie ma, to pobierz z bazy, jak tam nie ma to wywołaj funkcję BF do wygenerowania XML i ponów pobieranie
                var document = GetKsefDocument(documentId);
                // This exception is cached by the catch below, so repeated calls within the cache
                // window fail without reading the document again.
                if (document?.IsKsefDocument != true)
                {
                    throw new KsefDocumentNotFoundException(documentId);
                }

                if (document?.HasKsefData != true)
                {
                    // nie ma w dokumencie numeru KSEF czyli nie wysłano go jeszcze - nie wyliczaj kodu QR
                    return string.Empty;
                }

                var sellerNip = document.SellerNip;
                var invoiceDate = document.IssueDate.Value; // używamy odczytanej właściwości, bo pełniejszy jest format
                var invoiceHash = document.Hash;

                documentQRLink = _ksefQrCodeUrlGenerator.BuildInvoiceVerificationUrl(sellerNip, invoiceDate, invoiceHash);
                // Only a built URL is cached; the empty result returned above is not.
                CacheSetLink(documentId, documentQRLink, CacheDocumentQRLinkKey);

                return documentQRLink;
            }
            catch (Exception ex)
            {
                // Cache the failure as well, so the print page's repeated calls rethrow it instead
                // of retrying the lookup and generation.
                CacheSetLink(documentId, ex, CacheDocumentQRLinkKey);
                throw;
            }
        }

        /// <summary>
        /// Zwraca adres podglądu certyfikatu
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public string GetCertificateQRLink(int documentId)
        {
            // sprawdź czy w cache jest URL lub wyjątek zapisany dla tego dokument
            var certificateQRLink = CacheGetLink(documentId, CacheCertificateQRLinkKey);
            if (!string.IsNullOrEmpty(certificateQRLink)) // jeśli jest to mamy wynik lub został wyrzucony wyjątek - w obu przypadkach nie próbujemy obliczać URL
            {
                return certificateQRLink;
            }

            try
            {
                // pobierz dokument z cache, a jak go nie ma, to pobierz z bazy, jak tam nie ma to wywołaj funkcję BF do wygenerowania XML i ponów pobieranie
                var document = GetKsefDocument(documentId);
                if (document?.IsKsefDocument != true)
                {
                    throw new KsefDocumentNotFoundException(documentId);
                }

                if (!document.HasKsefData)
                {
                    // nie ma w dokumencie numeru KSEF czyli nie wysłano go jeszcze - nie wyliczaj kodu QR
                    return string.Empty;
                }

                var nip = document.ContextNip;
                var sellerNip = document.SellerNip;
                var invoiceHash = document.Hash;

                try
                {
                    // Only this exact message, compared case-insensitively, becomes
                    // KsefCertificateNotFoundException. Any other InvalidOperationException
                    // propagates unchanged. If the generator's message text changes, this mapping
                    // stops matching.
                    certificateQRLink = _ksefQrCodeUrlGenerator.BuildCertificateVerificationUrl(sellerNip, KsefTaxPayerIdentifierType.Nip, nip, invoiceHash);
                }
                catch (InvalidOperationException ex) when(ex.Message.Equals("Brak certyfikatu Ksef.", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new KsefCertificateNotFoundException();
                }
                CacheSetLink(documentId, certificateQRLink, CacheCertificateQRLinkKey);

                return certificateQRLink;
            }
            catch (Exception ex)
            {
                CacheSetLink(documentId, ex, CacheCertificateQRLinkKey);
                throw;
            }
        }


        /// <summary>
        /// Rysuje obraz zawierający oba kody QR - dokumentu i certyfikatu - z opcjonalnymi etykietami pod nimi
        /// Jako wejście używa metody CreateQrCodesBitmap(string qrDocumentUrl, string qrDocumentLabel, string qrCeryficateUrl, string qrCeryficateLabel, string fileName, int width, int height, int qrSize = 0, string fontName = null, int fontSize = 0)
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="fileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="qrSize"></param>
        /// <param name="labels"></param>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        public string CreateQrCodesBitmap(int documentId, string fileName, int width, int height, int qrSize = 0, bool labels = true, string fontName = null, int fontSize = 0)
        {
            // pobierz dokument - jak nie ma dokumentu to wyrzuci wyjątek
            var document = GetKsefDocument(documentId);

            // GetKsefDocument throws when the document cannot be found. A document without KSeF
            // data produces no file, only an empty string.
            if (document?.HasKsefData != true)
            {
                return string.Empty;
            }

            // sprawdź czy dokument online - data przyjęcia w KSEF zgodna z datą wystawienia
            var isOnlineDocument = (document.KsefIssueDate.HasValue && document.KsefIssueDate.Value.ToLongDateString() == document.IssueDate.Value.ToLongDateString());
            
            // isOnlineDocument compares only calendar days as long date strings, so the time of
            // day is ignored. A missing KsefIssueDate counts as offline.
            string qrDocumentUrl = null;
            string qrCeryficateUrl = null;
            string qrDocumentLabel = null;
            string qrCeryficateLabel = null;

            // alternatywnie jak nie ma mamy obliczonego url to dodatkowa etykieta
            try
            {
                // A failure does not stop the image. Its message becomes the label and is drawn in
                // place of the QR code.
                qrDocumentUrl = GetDocumentQRLink(documentId);
            }
            catch (Exception ex)
            {
                qrDocumentLabel = ex.Message;
            }

            try
            {
                // Online documents need no certificate code. Their right slot keeps a null URL
                // and, with no label, stays blank.
                if (!isOnlineDocument) // dokument offline - potrzebny kod QR certyfikatu
                {
                    qrCeryficateUrl = GetCertificateQRLink(documentId);
                }
            }
            catch (Exception ex)
            {
                qrCeryficateLabel = ex.Message;
            }


            // Error messages are set above regardless of this flag. With labels off, only errors
            // are drawn.
            if (labels)
            {
                // alternatywnie jak nie ma mamy obliczonego url to dodatkowa etykieta
                if (string.IsNullOrEmpty(qrDocumentLabel))
                {
                    // Online documents show their KSeF number under the code; offline ones show
                    // "OFFLINE".
                    qrDocumentLabel = (isOnlineDocument ? document.KsefNumber : "OFFLINE");
                }

                if (!isOnlineDocument && string.IsNullOrEmpty(qrCeryficateLabel))
                {
                    qrCeryficateLabel = "CERTYFIKAT";
                }
            }

            return CreateQrCodesBitmap(qrDocumentUrl, qrDocumentLabel, qrCeryficateUrl, qrCeryficateLabel, fileName, width, height, qrSize, fontName, fontSize);
        }



        /// <summary>
        /// Rysuje obraz zawierający oba kody QR - dokumentu i certyfikatu - z etykietami pod nimi
        /// Jako wejście używa adresy
        /// </summary>
        /// <param name="qrDocumentUrl">adres do podglądu dla weryfkacji faktury</param>
        /// <param name="qrDocumentLabel">etykieta pod kodem QR dokumentu</param>
        /// <param name="qrCeryficateUrl">adres podglądu certyfikatu</param>
        /// <param name="qrCeryficateLabel">etykieta pod kodem QR certyfikatu</param>
        /// <param name="fileName">fileName jako nazwa pliku bez pełnej ściezki pliku (będzie brany z katalogu Path.GetTempPath()) albo jako null lub pusta jak nazwa ma być automtycznie wygenerowana </param>
        /// <param name="width">Szerokość obrazka</param>
        /// <param name="height">Wysokość obrazka</param>
        /// <param name="qrSize">Rozmiar kodu QR, jak <= 0 to stała QRCodeResolutionInPx</param>
        ///  <param name="fontName">Nazwa fonta do etykiety, jak null/empty to stała LabelFontName</param>
        ///  <param name="fontSize">wielkość fonta do etykiety, jak 0 to stała LabelFontSize</param>
        /// <returns>Nazwa utworzonego pliku</returns>
        public string CreateQrCodesBitmap(string qrDocumentUrl, string qrDocumentLabel, string qrCeryficateUrl, string qrCeryficateLabel, string fileName, int width, int height, int qrSize = 0, string fontName = null, int fontSize = 0)
        {
            string filePath;
            if (string.IsNullOrEmpty(fileName))
            {
                if (string.IsNullOrEmpty(_ksefQRPrintFilePath))
                {
                    _ksefQRPrintFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".bmp");
                }
                filePath = _ksefQRPrintFilePath;
            }
            else
            {
                // Path.Combine returns a rooted fileName unchanged, so an absolute path bypasses
                // the temp directory.
                filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);
            }
            if (qrSize <= 0)
            {
                qrSize = QRCodeResolutionInPx;
            }
            if (string.IsNullOrEmpty(fontName))
            {
                fontName = LabelFontName;
            }
            // Only exactly 0 selects the default. Unlike qrSize, negative values are passed on to
            // Font.
            if (fontSize == 0)
            {
                fontSize = LabelFontSize;
            }

            using (var image = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(image))
                {
                    using (var font = new Font(fontName, fontSize))
                    {
                        using (var backgroundBrush = new SolidBrush(Color.White))
                        {
                            // One height is measured for both labels, so both slots reserve the
                            // same space under their codes.
                            var labelHeight = (int)g.MeasureString(qrDocumentLabel + qrCeryficateLabel, font).Height;
                            // The image is split into three equal columns, with the document code
                            // centered in the first and the certificate code in the third.
                            // Example: width 1200 and qrSize 300 give a column of 400 and an X
                            // offset of 50, so the certificate code starts at 850. If qrSize
                            // exceeds width / 3, the offset goes negative.
                            var documentOffset = width / 3;
                            var documentXOffset = (documentOffset - qrSize) / 2;
                            // This centers the code, margin and label vertically. Example: height
                            // 400, qrSize 300 and labelHeight 22 give (400 - 300 - 22 - 4) / 2 =
                            // 37.
                            var documentYOffset = (height- qrSize - labelHeight - (labelHeight>0 ? LabelYMargin : 0)) / 2;


                            // A new Bitmap starts with transparent pixels. Filling it gives the
                            // saved BMP a white background behind both slots.
                            g.FillRectangle(backgroundBrush, new Rectangle(0, 0, width, height));
                            DrawQRWithLabel(g, qrDocumentUrl, qrDocumentLabel, new Point(documentXOffset, documentYOffset), qrSize, labelHeight, font);
                            DrawQRWithLabel(g, qrCeryficateUrl, qrCeryficateLabel, new Point(2 * documentOffset + documentXOffset, documentYOffset), qrSize, labelHeight, font);
                            image.Save(filePath, System.Drawing.Imaging.ImageFormat.Bmp);
                        }
                    }
                }
            }
            return filePath;
        }



        /// <summary>
        /// Pobiera dokument KSEF z bazy oraz tworzy XML w bazie. Wyniik cachuje
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        /// <exception cref="KsefDocumentNotFoundException"></exception>
        private KsefDocument GetKsefDocument(int documentId)
        {
            // sprawdź czy dokument jest w pamięci cache w przypadku ponwnej próby pobrania (na stronie wydruku)
            var cacheDocKeyId = string.Format("{0}_{1}", CacheKsefDocumentKey, documentId);
            // Repeated reads within the sliding 3-second window reuse the document and skip the
            // database and XML generation.
            var ksefDocument = _cache[cacheDocKeyId] as KsefDocument;
            if (ksefDocument != null)
            {
                return ksefDocument;
            }

            // pobierz dokument z bazy, sprawdź czy ma dane ksef, jak nie ma jeszcze XML to wygeneruj XML KSEF do bazy i spróbuj raz jeszcze
            var ksefDocumentDTO = _ksefDocumentXmlRepository.GetDocument(documentId);
            // XML is generated only for a KSeF document that has no KSeF data yet. A null DTO or a
            // non-KSeF document goes straight to mapping.
            if (ksefDocumentDTO?.IsKsefDocument == true && !ksefDocumentDTO.HasKsefData)
            {
                // pusty XML we wskazaną faktura - być może trzeba zrobić jeszcze jedną próbę
                if (!ExecuteBFunction(
                        bF =>
                        {
                            // A return code of 0 means success; any other code sends the HMF
                            // messages through validation.
                            return bF.GenerateKsefXml(documentId, 16);
                        }
                    )
                )
                {
                    // Reached only when the code was non-zero but validation recorded no errors;
                    // otherwise the model state exception is thrown first.
                    throw new KsefDocumentNotFoundException(documentId);
                }
                // The document is read only once more. It may still lack KSeF data, so callers
                // check HasKsefData themselves.
                ksefDocumentDTO = _ksefDocumentXmlRepository.GetDocument(documentId);
            }

            ksefDocument = _mapper.Map<KsefDocument>(ksefDocumentDTO);
            // A missing document ends here as not found instead of a null result.
            if (ksefDocument == null)
            {
                throw new KsefDocumentNotFoundException(documentId);
            }

            // dodaj do pamięci cache na wypadek ponownego wywołania
            var policy = new CacheItemPolicy()
            {
                SlidingExpiration = TimeSpan.FromSeconds(3)
            };
            // The document is cached even without KSeF data, so every caller re-checks
            // IsKsefDocument and HasKsefData.
            _cache.Set(cacheDocKeyId, ksefDocument, policy);
            return ksefDocument;
        }

        #region CACHE

        /// <summary>
        /// Ładuje z cache wartość zapisaną jako pusta lub null lub poprzednio wyrzucony wyjątek informujący o błędzie
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="typeName"></param>
        /// <returns>URL lub pusty string lub null, gdy w cache nic nie ma - zapisany wyjątek jest wyrzucany ponownie</returns>
        /// <exception cref="Exception"></exception>
        private string CacheGetLink(int documentId, string typeName)
        {
            var cacheDocKeyId = string.Format("{0}_{1}", typeName, documentId);
            var cachedObject = _cache[cacheDocKeyId];
            // The same stored exception instance is thrown on every read until the entry expires.
            if (cachedObject is Exception exception)
            {
                throw exception;
            }
            // Returns null both when nothing is cached and when the entry is not a string.
            return cachedObject as string;
        }

        /// <summary>
        /// Cachuje wartość wygenerowanego lub piustego URLa albo wyjątek który zostanie wyrzucony
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="data">URL lub pusty string lub wyjątek</param>
        /// <param name="typeName"></param>
        private void CacheSetLink(int documentId, object data, string typeName)
        {
            var cacheDocKeyId = string.Format("{0}_{1}", typeName, documentId);
            // dodaj do pamięci cache na wypadek ponownego wywołania
            var policy = new CacheItemPolicy()
            {
                SlidingExpiration = TimeSpan.FromSeconds(3)
            };
            // Set replaces any earlier entry for the key. The sliding expiry restarts with each
            // read.
            _cache.Set(cacheDocKeyId, data, policy);
        }
        #endregion


        #region Drawing work

        private void DrawQRWithLabel(Graphics g, string url, string label, Point offset, int qrSize, int labelHeight, Font font)
        {
            bool hasUrl = !string.IsNullOrEmpty(url);

            // With a URL, the label goes under the code. Without one, the text fills the code's
            // square as an error message.
            if (!string.IsNullOrEmpty(label))
            {
                if (hasUrl)
                {
                    DrawLabel(g, label, new Rectangle(offset.X, offset.Y + qrSize + LabelYMargin, qrSize, labelHeight), font);
                }
                else
                {
                    DrawError(g, label
                                , new Rectangle(offset.X, offset.Y, qrSize, qrSize)
                                , font);
                }
            }

            // With neither a URL nor a label, the slot stays white.
            if (hasUrl)
            {
                Bitmap qrBitmap = QrCodeTool.CreateQrCodeBitmap(url, qrSize);
                g.DrawImage(qrBitmap, offset.X, offset.Y);
            }
        }


        /// <summary>
        /// Rysuje na obrazie etykietę
        /// </summary>
        /// <param name="g"></param>
        /// <param name="label"></param>
        /// <param name="rect"></param>
        private void DrawLabel(Graphics g, string label, Rectangle rect, Font font)
        {
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // The text box is centered under the code and padded by LabelXMargin on each side,
                // without clamping to the code width. Example: left 50, width 300 and text width
                // 120 give left 136 and width 128.
                var labelSize = g.MeasureString(label, font);

                // wyśrodkuj wynikowy "text box"
                rect = new Rectangle(rect.Left + rect.Width / 2 - (int)labelSize.Width / 2 - LabelXMargin, rect.Top, (int)labelSize.Width + 2 * LabelXMargin, rect.Height);

                using (SolidBrush drawBrush = new SolidBrush(Color.Black))
                {
                    g.DrawString(label, font, drawBrush, rect, format);
                }

            }
        }

        /// <summary>
        /// Rysuje wyjątek w kontrolce QR code
        /// </summary>
        /// <param name="g"></param>
        /// <param name="label"></param>
        /// <param name="rect"></param>
        private void DrawError(Graphics g, string label, Rectangle rect, Font font)
        {
            using (StringFormat format = new StringFormat())
            {
                // Left-aligned text wraps at words. LineLimit draws only lines that fit whole, so
                // a long message is cut at the bottom.
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.Word;
                format.FormatFlags = StringFormatFlags.LineLimit;

                using (SolidBrush drawBrush = new SolidBrush(Color.Black))
                {
                    g.DrawString(label, font, drawBrush, rect, format);
                }

            }
        }
        #endregion


        #region BF

        /// <summary>
        /// Wykonuje przekazaą funkcję BOR zwracając true dla returnCode == 0
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool ExecuteBFunction(Func<PrilaDex.HMF.Objects.CFunkcja, int> action)
        {
            int returnCode = 0;

            _hmfConnectionPool.PerformAction((_, container) =>
            {
                var hmfFactory = container.Resolve<PrilaDex.HMF.Objects.CHFactory>();
                // Stale messages and model state are cleared so that only this call's errors are
                // validated.
                hmfFactory.ClearAndEmptyKomunikaty();
                ModelState.Clear();
                using (var bF = container.Resolve<PrilaDex.HMF.Objects.CFunkcja>())
                {
                    returnCode = action(bF);
                    if (returnCode != 0)
                    {
                        // Copies HMF errors into ModelState. If any are recorded, the check below
                        // throws instead of returning false.
                        base.ValidateHMFErrors(hmfFactory);
                    }
                    if (!ModelState.IsValid)
                    {
                        throw new global::PrilaDex.WebAPI.Core.Exceptions.ModelStateIsInvalidException(ModelState);
                    }
                }
            }
            );
            return returnCode == 0;
        }
        #endregion
    }
}
