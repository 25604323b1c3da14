// Stand-in for the PayPal SDK for .NET (paypal_base.dll, namespace com.paypal.sdk.services), written from
// this project's callers. It calls no payment service: every NVP call answers that it failed (ACK=Failure),
// so no order is ever marked paid through it. No setting, key or file changes that; only code running in
// the same process (a test) can answer in PayPal's place, through the static TestAnswer.
using System;

namespace com.paypal.sdk.services
{
    /// <summary>
    /// Sends NVP requests ("METHOD=...&amp;TOKEN=...") to PayPal and returns its NVP answer.
    /// </summary>
    public class NVPCallerServices
    {
        // The answer of every call unless a test answers: the payment failed.
        private const string FailureAnswer = "ACK=Failure&L_ERRORCODE0=10001&L_SHORTMESSAGE0=Internal%20Error&L_LONGMESSAGE0=No%20payment%20service%20is%20connected";

        /// <summary>
        /// Set only by a test in this process: takes the encoded request and returns the encoded answer.
        /// Null (the default) answers ACK=Failure.
        /// </summary>
        public static Func<string, string> TestAnswer { get; set; }

        /// <summary>
        /// Makes one NVP call.
        /// </summary>
        public string Call(string requestNvp)
        {
            Func<string, string> answer = TestAnswer;
            return answer != null ? answer(requestNvp) : FailureAnswer;
        }
    }
}
