/*
 * Writes log messages to the console, colouring each line by severity and prefixing it with a
 * one-letter tag. Exceptions are printed in red with their message and stack trace. The colour is
 * reset after each write so that later console output is not tinted.
 */
namespace PrilaDex.WebAPI.Services
{
    using PrilaDex.WebAPI.Base.Interfaces;
    using System;

    [Obsolete("Ta implementacja nie jest już wspierana i zostanie usunięta, należy skorzystać z implementacji interfejsów PrilaDex.WebAPI.Services.LogServiceIloggerAdapter")]
    public class ConsoleMessageBus : IMessageBus
    {
        public void SendMessage(string message)
        {
            // Messages without a type are written at the information level.
            this.SendMessage(enumMessageType.mtInformation, message);
        }

        public void SendMessage(enumMessageType type, string message)
        {
            // A type outside the three handled cases prints nothing, but the colour is still reset
            // below.
            switch (type)
            {
                case enumMessageType.mtInformation:
                    Console.ForegroundColor = ConsoleColor.Green;
                    Console.WriteLine($@"I: {message}");
                    break;

                case enumMessageType.mtWarning:
                    Console.ForegroundColor = ConsoleColor.DarkYellow;
                    Console.WriteLine($@"W: {message}");
                    break;

                case enumMessageType.mtError:
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine($@"E: {message}");
                    break;
            }

            Console.ResetColor();
        }

        public void SendMessage(Exception exc)
        {
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine($@"Wystąpił błąd {exc.Message}, poniżej StackTrace:{Environment.NewLine}{exc.StackTrace}");
            Console.ResetColor();
        }

    }
}
