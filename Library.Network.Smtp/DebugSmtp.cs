/*
 * Logging hooks for the SMTP code; both methods currently discard their argument.
 */
using System;

namespace Library.Network.Smtp
{
    public static class DebugSmtp
    {
        public static void ExceptionLog(Exception e)
        {
        }

        public static void Info(string info)
        {
        }
    }
}
