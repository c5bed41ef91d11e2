/*
 * Base for services that call integer-returning operations and gather failures as errors in a
 * shared ModelStateDictionary instead of throwing. Each Validate, ValidateIgnoreUnsupported and
 * ValidateSave overload runs the delegate it is given once and returns its result unchanged. When
 * that result counts as a failure, it records an error keyed by the delegate's method name. When
 * the result is errorFactoryHmf, messages with status 1 from the dynamic _chf object are also
 * copied under that key, so a subclass must assign _chf before such calls for this to happen. The
 * NotFound, Required and CustomError helpers add fixed or caller-given messages, and FullKey
 * builds dotted keys for them.
 */
using System;
using System.Linq;
using System.Web.Http.ModelBinding;

namespace PrilaDex.WebAPI.Core.Base
{
    /// <summary>
    /// Subclasses use only protected members; errors build up in ModelState across calls on the
    /// same instance and nothing here clears them.
    /// </summary>
    public abstract class ValidationService
    {
        /// <summary>
        /// Dynamic object whose Komunikaty list addHMFInfo reads; the constructor leaves it null,
        /// and while it is null the HMF details are skipped.
        /// </summary>
        protected dynamic _chf;

        /// <summary>
        /// Filled with a message's id and tresc; the formatted text is also what the duplicate
        /// checks compare against.
        /// </summary>
        private const string hmfError = "Handel zwrócił błąd [{0}], o treści: [{1}].";
        /// <summary>
        /// Filled with the numeric result code, e.g. a result of 771 formats into this message with
        /// [771].
        /// </summary>
        private const string methodError = "Metoda zwróciła błąd [{0}].";

        /// <summary>
        /// The NotFound overloads pick one of these four by whether an id, a code, both or neither
        /// is given.
        /// </summary>
        private const string notFoundError = "Nie odnaleziono żądanego obiektu.";
        private const string notFoundErrorId = "Nie odnaleziono żądanego obiektu o id: [{0}].";
        private const string notFoundErrorCode = "Nie odnaleziono żądanego obiektu o kodzie: [{0}].";
        private const string notFoundErrorIdCode = "Nie odnaleziono żądanego obiektu o id: [{0}] i/lub kodzie: [{1}].";

        private const string requiredError = "Pole jest wymagane.";

        /// <summary>
        /// Codes compared with delegate results; 0 is the only value that every Validate overload
        /// treats as success.
        /// </summary>
        private const int errorSuccess = 0;
        private const int errorUnsupportedFunction = 305;
        private const int errorFactoryHmf = 771;

        /// <summary>
        /// Shared error store; every helper adds to it and none removes entries.
        /// </summary>
        protected ModelStateDictionary ModelState;

        public ValidationService()
        {
            _chf = null;
            ModelState = new ModelStateDictionary();
        }

        /// <summary>
        /// Any nonzero result adds a method-error entry under the method's name. Example: a result
        /// of 305 records an error here, unlike in ValidateIgnoreUnsupported.
        /// </summary>
        protected int Validate(Func<int> method, bool hmfErrors = true)
        {
            int res = method();

            if (res != errorSuccess)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));
            // Checked separately from the nonzero test, so a 771 result gets both the generic code
            // message and the detailed _chf messages; passing hmfErrors as false keeps only the
            // generic one.
            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        /// <summary>
        /// Same logic as the parameterless Validate with val passed through; the overloads up to
        /// five arguments differ only in argument count.
        /// </summary>
        protected int Validate<T>(Func<T, int> method, T val, bool hmfErrors = true)
        {
            int res = method(val);

            if (res != errorSuccess)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));
            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int Validate<T1, T2>(Func<T1, T2, int> method, T1 val1, T2 val2, bool hmfErrors = true)
        {
            int res = method(val1, val2);

            if (res != errorSuccess)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));
            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int Validate<T1, T2, T3>(Func<T1, T2, T3, int> method, T1 val1, T2 val2, T3 val3, bool hmfErrors = true)
        {
            int res = method(val1, val2, val3);

            if (res != errorSuccess)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));
            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int Validate<T1, T2, T3, T4>(Func<T1, T2, T3, T4, int> method, T1 val1, T2 val2, T3 val3, T4 val4, bool hmfErrors = true)
        {
            int res = method(val1, val2, val3, val4);

            if (res != errorSuccess)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));
            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int Validate<T1, T2, T3, T4, T5>(Func<T1, T2, T3, T4, T5, int> method, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5, bool hmfErrors = true)
        {
            int res = method(val1, val2, val3, val4, val5);

            if (res != errorSuccess)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));
            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }


        /// <summary>
        /// Works like Validate, except that both 0 and 305 add nothing and any other value adds the
        /// method error. The 771 check still follows the switch.
        /// </summary>
        protected int ValidateIgnoreUnsupported(Func<int> method, bool hmfErrors = true)
        {
            int res = method();

            switch (res)
            {
                case errorSuccess: break;
                case errorUnsupportedFunction: break;
                default: ModelState.AddModelError(method.Method.Name, String.Format(methodError, res)); break;
            }

            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        /// <summary>
        /// Single-argument form of ValidateIgnoreUnsupported; the overloads up to five arguments
        /// repeat the same switch.
        /// </summary>
        protected int ValidateIgnoreUnsuported<T>(Func<T, int> method, T val, bool hmfErrors = true)
        {
            int res = method(val);

            switch (res)
            {
                case errorSuccess: break;
                case errorUnsupportedFunction: break;
                default: ModelState.AddModelError(method.Method.Name, String.Format(methodError, res)); break;
            }

            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int ValidateIgnoreUnsuported<T1, T2>(Func<T1, T2, int> method, T1 val1, T2 val2, bool hmfErrors = true)
        {
            int res = method(val1, val2);

            switch (res)
            {
                case errorSuccess: break;
                case errorUnsupportedFunction: break;
                default: ModelState.AddModelError(method.Method.Name, String.Format(methodError, res)); break;
            }

            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int ValidateIgnoreUnsuported<T1, T2, T3>(Func<T1, T2, T3, int> method, T1 val1, T2 val2, T3 val3, bool hmfErrors = true)
        {
            int res = method(val1, val2, val3);

            switch (res)
            {
                case errorSuccess: break;
                case errorUnsupportedFunction: break;
                default: ModelState.AddModelError(method.Method.Name, String.Format(methodError, res)); break;
            }

            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int ValidateIgnoreUnsuported<T1, T2, T3, T4>(Func<T1, T2, T3, T4, int> method, T1 val1, T2 val2, T3 val3, T4 val4, bool hmfErrors = true)
        {
            int res = method(val1, val2, val3, val4);

            switch (res)
            {
                case errorSuccess: break;
                case errorUnsupportedFunction: break;
                default: ModelState.AddModelError(method.Method.Name, String.Format(methodError, res)); break;
            }

            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }

        protected int ValidateIgnoreUnsuported<T1, T2, T3, T4, T5>(Func<T1, T2, T3, T4, T5, int> method, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5, bool hmfErrors = true)
        {
            int res = method(val1, val2, val3, val4, val5);

            switch (res)
            {
                case errorSuccess: break;
                case errorUnsupportedFunction: break;
                default: ModelState.AddModelError(method.Method.Name, String.Format(methodError, res)); break;
            }

            if (res == errorFactoryHmf && hmfErrors)
                addHMFInfo(method.Method);

            return res;
        }


        /// <summary>
        /// Treats any positive result as success, e.g. 42 passes, while 0 or any negative value
        /// adds the method error. A 771 result is positive, so it passes. No _chf messages are
        /// copied here; ValidateHMFErrors can be called with the factory to get them.
        /// </summary>
        protected int ValidateSave(Func<int> method)
        {
            int res = method();

            if (res <= 0)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));

            return res;
        }

        /// <summary>
        /// Overloads up to five arguments repeat the same positive-result check.
        /// </summary>
        protected int ValidateSave<T>(Func<T, int> method, T val)
        {
            int res = method(val);

            if (res <= 0)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));

            return res;
        }

        protected int ValidateSave<T1, T2>(Func<T1, T2, int> method, T1 val1, T2 val2)
        {
            int res = method(val1, val2);

            if (res <= 0)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));

            return res;
        }

        protected int ValidateSave<T1, T2, T3>(Func<T1, T2, T3, int> method, T1 val1, T2 val2, T3 val3)
        {
            int res = method(val1, val2, val3);

            if (res <= 0)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));

            return res;
        }

        protected int ValidateSave<T1, T2, T3, T4>(Func<T1, T2, T3, T4, int> method, T1 val1, T2 val2, T3 val3, T4 val4)
        {
            int res = method(val1, val2, val3, val4);

            if (res <= 0)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));

            return res;
        }

        protected int ValidateSave<T1, T2, T3, T4, T5>(Func<T1, T2, T3, T4, T5, int> method, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5)
        {
            int res = method(val1, val2, val3, val4, val5);

            if (res <= 0)
                ModelState.AddModelError(method.Method.Name, String.Format(methodError, res));

            return res;
        }


        /// <summary>
        /// Copies messages from any dynamic factory with a Komunikaty list into the fixed key HMF.
        /// addHMFInfo, by contrast, uses _chf and the method name as its key. A null factory is
        /// ignored.
        /// </summary>
        protected void ValidateHMFErrors(dynamic factory)
        {
            if (factory == null)
                return;

            // Only entries whose status casts to 1 are copied. An entry is skipped when HMF
            // already holds an error with the same formatted text, so calling this repeatedly does
            // not duplicate messages.
            if (factory.Komunikaty?.Count > 0)
                for (int i = 0; i < factory.Komunikaty.Count; i++)
                    if ((int)factory.Komunikaty[i].status == 1)
                        if (!ModelState.ContainsKey("HMF") || !ModelState["HMF"].Errors.Any(x => x.ErrorMessage == String.Format(hmfError, factory.Komunikaty[i].id, factory.Komunikaty[i].tresc)))
                            ModelState.AddModelError("HMF", String.Format(hmfError, factory.Komunikaty[i].id, factory.Komunikaty[i].tresc));
        }

        /// <summary>
        /// Used by the Validate and ValidateIgnoreUnsupported overloads. It keys messages by
        /// method.Name, the same key as the method error, so both end up in one ModelState entry.
        /// </summary>
        private void addHMFInfo(System.Reflection.MethodInfo method)
        {
            if (method == null || _chf == null)
                return;

            // Same status filter and duplicate check as ValidateHMFErrors, but compared against
            // the errors already under this method's key.
            if (_chf.Komunikaty?.Count > 0)
                for(int i = 0;i < _chf.Komunikaty.Count; i++)
                    if ((int)_chf.Komunikaty[i].status == 1)
                        if (!ModelState.ContainsKey(method.Name) || !ModelState[method.Name].Errors.Any(x => x.ErrorMessage == String.Format(hmfError, _chf.Komunikaty[i].id, _chf.Komunikaty[i].tresc)))
                            ModelState.AddModelError(method.Name, String.Format(hmfError, _chf.Komunikaty[i].id, _chf.Komunikaty[i].tresc));
        }


        /// <summary>
        /// Adds the generic not-found message when neither an id nor a code is known.
        /// </summary>
        protected void NotFound(string key)
        {
            ModelState.AddModelError(key, notFoundError);
        }

        /// <summary>
        /// A null id formats as an empty value inside the brackets.
        /// </summary>
        protected void NotFound(string key, int? id)
        {
            ModelState.AddModelError(key, String.Format(notFoundErrorId, id));
        }

        protected void NotFound(string key, string code)
        {
            ModelState.AddModelError(key, String.Format(notFoundErrorCode, code));
        }

        /// <summary>
        /// Puts both values into one message, for lookups that can match by id, by code or by both.
        /// </summary>
        protected void NotFound(string key, int? id, string code)
        {
            ModelState.AddModelError(key, String.Format(notFoundErrorIdCode, id, code));
        }

        /// <summary>
        /// Adds the fixed required-field message under key, which can be built with FullKey.
        /// </summary>
        protected void Required(string key)
        {
            ModelState.AddModelError(key, requiredError);
        }

        /// <summary>
        /// Adds message exactly as given, without formatting.
        /// </summary>
        protected void CustomError(string key, string message)
        {
            ModelState.AddModelError(key, message);
        }

        /// <summary>
        /// Joins keys with dots to form a nested key, e.g. FullKey("Items", "0", "Name") gives
        /// Items.0.Name. No keys gives an empty string, and a single key is returned unchanged.
        /// </summary>
        protected string FullKey(params string[] keys)
        {
            string fullKey = "";
            if(keys.Count() > 0)
            {
                fullKey = keys[0];
                // Starts at 1 because the first key needs no leading dot.
                for (int i = 1; i < keys.Count(); i++)
                    fullKey += String.Format(".{0}", keys[i]);
            }

            return fullKey;
        }
    }
}
