using PrilaDex.WebAPI.Base.Helpers;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Web.Http.ModelBinding;

namespace PrilaDex.WebAPI.Core.Base
{
    /// <summary>
    /// Podstawowa usługa walidacji klucza obcego za pomocą mechanizmu integracyjnego
    /// </summary>
    public abstract class FKValidationService
    {
        private const string itgError = "Obiekt integracji zwrócił błąd [{0}], o treści: [{1}].";
        /// <summary>
        /// {0} receives the delegate's return code, so 3 gives "Metoda zwróciła błąd [3]." It is
        /// shared by the Validate, ValidateSave and ValidateSync families.
        /// </summary>
        private const string methodError = "Metoda zwróciła błąd [{0}].";
        private const string notFoundError = "Nie odnaleziono żądanego obiektu.";
        private const string notFoundErrorId = "Nie odnaleziono żądanego obiektu o id: [{0}].";
        private const string notFoundErrorCode = "Nie odnaleziono żądanego obiektu o kodzie: [{0}].";
        private const string notFoundErrorIdCode = "Nie odnaleziono żądanego obiektu o id: [{0}] i/lub kodzie: [{1}].";
        private const string ambiguousError = "Wartość identyfikująca jest niejednoznaczna.";
        private const string requiredError = "Pole jest wymagane.";
        /// <summary>
        /// {0} is the short name of the exception type, without its namespace. {1} is the
        /// exception's Message.
        /// </summary>
        private const string exceptionError = "Metoda zwróciła wyjątek: [{0}], o treści: [{1}]";

        /// <summary>
        /// Derived classes add to and read this dictionary. ModelState.IsValid stays true only
        /// while no helper here has added an error.
        /// </summary>
        protected ModelStateDictionary ModelState;

        /// <summary>
        /// Tworzy nową instancję usługi walidacji klucza obcego z mechanizmu integracyjnego
        /// </summary>
        public FKValidationService()
        {
            // Each instance starts with its own empty dictionary. Errors accumulate across every
            // call on that instance, and nothing in this class ever clears them.
            this.ModelState = new ModelStateDictionary();
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int16">Int16</see></param>
        protected int Validate(Func<Int16> method)
        {
            // The delegate is invoked directly, so any exception it throws reaches the caller
            // unchanged and no ModelState error is added. The same holds for every overload below.
            int i = method.Invoke();
            // Zero means success. Any other value, positive or negative, is recorded as an error
            // and is still returned so the caller can branch on it. The key is the delegate's own
            // method name: for a method group such as repo.Check it is "Check", and for a lambda
            // it is the lambda's method name, not the name of the method the lambda calls.
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int16">Int16</see></param>
        /// <param name="val">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T>(Func<T, Int16> method, T val)
        {
            int i = method.Invoke(val);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int16">Int16</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2>(Func<T1, T2, Int16> method, T1 val1, T2 val2)
        {
            int i = method.Invoke(val1, val2);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int16">Int16</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2, T3>(Func<T1, T2, T3, Int16> method, T1 val1, T2 val2, T3 val3)
        {
            int i = method.Invoke(val1, val2, val3);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int16">Int16</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        /// <param name="val4">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2, T3, T4>(Func<T1, T2, T3, T4, Int16> method, T1 val1, T2 val2, T3 val3, T4 val4)
        {
            int i = method.Invoke(val1, val2, val3, val4);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int16">Int16</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        /// <param name="val4">wartość przekazywana do dowolnej metody</param>
        /// <param name="val5">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2, T3, T4, T5>(Func<T1, T2, T3, T4, T5, Int16> method, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5)
        {
            int i = method.Invoke(val1, val2, val3, val4, val5);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        protected int Validate(Func<Int32> method)
        {
            int i = method.Invoke();
            // The Int32 overloads follow the same zero-is-success rule as the Int16 ones. The
            // delegate's return type decides which overload is used, and Int16 results are widened
            // to int without change, so -1 stays -1.
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T>(Func<T, Int32> method, T val)
        {
            int i = method.Invoke(val);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2>(Func<T1, T2, Int32> method, T1 val1, T2 val2)
        {
            int i = method.Invoke(val1, val2);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2, T3>(Func<T1, T2, T3, Int32> method, T1 val1, T2 val2, T3 val3)
        {
            int i = method.Invoke(val1, val2, val3);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        /// <param name="val4">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2, T3, T4>(Func<T1, T2, T3, T4, Int32> method, T1 val1, T2 val2, T3 val3, T4 val4)
        {
            int i = method.Invoke(val1, val2, val3, val4);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        /// <param name="val4">wartość przekazywana do dowolnej metody</param>
        /// <param name="val5">wartość przekazywana do dowolnej metody</param>
        protected int Validate<T1, T2, T3, T4, T5>(Func<T1, T2, T3, T4, T5, Int32> method, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5)
        {
            int i = method.Invoke(val1, val2, val3, val4, val5);
            if (i != 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        protected int ValidateSave(Func<Int32> method)
        {
            int i = method.Invoke();
            // Save methods must return a positive value to succeed; 0 and any negative value count
            // as errors. For example, 42 passes, while 0 adds "Metoda zwróciła błąd [0]." under
            // the delegate's method name.
            if (i <= 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val">wartość przekazywana do dowolnej metody</param>
        protected int ValidateSave<T>(Func<T, Int32> method, T val)
        {
            int i = method.Invoke(val);
            if (i <= 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        protected int ValidateSave<T1, T2>(Func<T1, T2, Int32> method, T1 val1, T2 val2)
        {
            int i = method.Invoke(val1, val2);
            if (i <= 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        protected int ValidateSave<T1, T2, T3>(Func<T1, T2, T3, Int32> method, T1 val1, T2 val2, T3 val3)
        {
            int i = method.Invoke(val1, val2, val3);
            if (i <= 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        /// <param name="val4">wartość przekazywana do dowolnej metody</param>
        protected int ValidateSave<T1, T2, T3, T4>(Func<T1, T2, T3, T4, Int32> method, T1 val1, T2 val2, T3 val3, T4 val4)
        {
            int i = method.Invoke(val1, val2, val3, val4);
            if (i <= 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val1">wartość przekazywana do dowolnej metody</param>
        /// <param name="val2">wartość przekazywana do dowolnej metody</param>
        /// <param name="val3">wartość przekazywana do dowolnej metody</param>
        /// <param name="val4">wartość przekazywana do dowolnej metody</param>
        /// <param name="val5">wartość przekazywana do dowolnej metody</param>
        protected int ValidateSave<T1, T2, T3, T4, T5>(Func<T1, T2, T3, T4, T5, Int32> method, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5)
        {
            int i = method.Invoke(val1, val2, val3, val4, val5);
            if (i <= 0) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        protected int ValidateSync(Func<Int32> method)
        {
            int i = method.Invoke();
            // Sync succeeds only on exactly 1. Values 0, negative values and counts above 1, such
            // as 2, are all recorded as errors.
            if (i != 1) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Wykonuje dowolną akcję, oraz weryfikuje jej poprawność
        /// </summary>
        /// <param name="method">dowolna metoda, wymagane jest aby zwróciła wartość całkowitoliczbową typu <see cref="System.Int32">Int32</see></param>
        /// <param name="val">wartość przekazywana do dowolnej metody</param>
        protected int ValidateSync<T>(Func<T, Int32> method, T val)
        {
            int i = method.Invoke(val);
            if (i != 1) ModelState.AddModelError(method.Method.Name, String.Format(methodError, i));
            return i;
        }

        /// <summary>
        /// Dodaje wyjątek [Amigbuous] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        protected void AmbiguousResults(string key)
        {
            // AddModelError appends to the entry, so calling this twice with the same key stores
            // two errors under that key. The same holds for every helper that adds an error.
            ModelState.AddModelError(key, ambiguousError);
        }

        /// <summary>
        /// Dodaje wyjątek [NotFound] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        protected void NotFound(string key)
        {
            ModelState.AddModelError(key, notFoundError);
        }

        /// <summary>
        /// Dodaje wyjątek [NotFound] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        /// <param name="id">szukany identyfikator, który nie został odnaleziony</param>
        protected void NotFound(string key, int? id)
        {
            // A null id formats as an empty string, which gives "... o id: []." in the message.
            ModelState.AddModelError(key, String.Format(notFoundErrorId, id));
        }

        /// <summary>
        /// Dodaje wyjątek [NotFound] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        /// <param name="code">szukany kod, który nie został odnaleziony</param>
        protected void NotFound(string key, string code)
        {
            // A null code formats as an empty string, which gives "... o kodzie: []." in the
            // message.
            ModelState.AddModelError(key, String.Format(notFoundErrorCode, code));
        }

        /// <summary>
        /// Dodaje wyjątek [NotFound] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        /// <param name="id">szukany identyfikator, który nie został odnaleziony</param>
        /// <param name="code">szukany kod, który nie został odnaleziony</param>
        protected void NotFound(string key, int? id, string code)
        {
            // Either value may be null and then shows as empty brackets. With both null the
            // message is "... o id: [] i/lub kodzie: []."
            ModelState.AddModelError(key, String.Format(notFoundErrorIdCode, id, code));
        }

        /// <summary>
        /// Dodaje wyjątek [Required] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        protected void Required(string key)
        {
            ModelState.AddModelError(key, requiredError);
        }

        /// <summary>
        /// Dodaje [CustomError] do listy wyjątków, dostępnych w metodzie
        /// </summary>
        /// <param name="key">klucz wyjątku dostępny w ciągu <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see></param>
        /// <param name="message">Stała wiadomość wyjątku</param>
        protected void CustomError(string key, string message)
        {
            // The message is stored as given, without String.Format, so braces in it are kept
            // literally.
            ModelState.AddModelError(key, message);
        }

        /// <summary>
        /// Odczytuje nazwę metody z <see cref="System.Exception">Exception</see> i używa jej do adnotacji w <see cref="System.Web.Http.ModelBinding.ModelStateDictionary">ModelStateDictionary</see> 
        /// </summary>
        /// <param name="exc">Przechwycony wyjątek</param>
        protected void ExceptionError(Exception exc)
        {
            string key = ExceptionMethod(exc);
            // An empty key means the exception had no frames. In that case nothing is added to
            // ModelState, so the exception leaves no error entry.
            if (!String.IsNullOrEmpty(key))
                ModelState.AddModelError(key, String.Format(exceptionError, exc.GetType().Name, exc.Message));
        }

        /// <summary>
        /// Zwraca pełny klucz z połączonych elementów
        /// </summary>
        /// <param name="keys">Klucze, które zostaną połączone w jeden: Key.SubKey.SubKey...</param>
        protected string FullKey(params string[] keys)
        {
            string key = "";
            // With no keys the result is the empty string. With one key that key is returned
            // unchanged.
            if (keys.Count() > 0)
            {
                key = keys[0];
                for (int i = 1; i < keys.Count(); i++)
                {
                    // Each later part is prefixed with a dot. For example, ("Order", "Lines",
                    // "Code") gives "Order.Lines.Code", and a null middle part becomes an empty
                    // segment: "Order..Code".
                    key = key + string.Format(".{0}", keys[i]);
                }
            }
            return key;
        }

        /// <summary>
        /// Wyszukuje klucz z przekazanej za pomocą [Exception] metody
        /// </summary>
        /// <param name="exc">Przechwycony wyjątek</param>
        protected string ExceptionMethod(Exception exc)
        {
            StackTrace stackTrace = new StackTrace(exc);
            // An exception that was created but never thrown has no stack trace. FrameCount is
            // then 0 and an empty key is returned.
            if (stackTrace.FrameCount >= 1)
            {
                // Frame 0 of a trace built from the exception is the deepest frame, the method
                // where it was thrown, not the method that caught it. If the throw happened in a
                // helper called by the intended method, the key is the helper's name.
                return stackTrace.GetFrame(0).GetMethod().Name;
            }
            return String.Empty;
        }
        /// <summary>
        /// Ustawia obiekt biznesowy z mechanizmu integracyjnego, jeżeli wynik [action] nie jest [null]
        /// </summary>
        /// <typeparam name="T">Dowolny typ obiektu biznesowego</typeparam>
        /// <param name="action">Metoda ustawienia obiektu</param>
        /// <param name="value">Obiekt biznesowy z mechanizmu integracyjnego</param>
        protected void SetValue<T>(Action<T?> action, T? value) where T : struct
        {
            // A null value skips the setter entirely, so whatever the target already holds is
            // kept, not cleared.
            if (value == null) return;
            action.Invoke(value);
        }

        /// <summary>
        /// Ustawia obiekt biznesowy z mechanizmu integracyjnego, jeżeli wynik [action] nie jest [null]
        /// </summary>
        /// <param name="action">Metoda ustawienia obiektu</param>
        /// <param name="value">Obiekt biznesowy z mechanizmu integracyjnego</param>
        protected void SetValue(Action<String> action, String value)
        {
            // Empty strings are skipped as well as null, so this overload can never set a target
            // to "".
            if (String.IsNullOrEmpty(value)) return;
            action.Invoke(value);
        }
    }
}
