// Stands in for the payment SDK that the game's Android build calls through JavaCommunication.
// Every purchase is answered unpaid (1) unless a test called AnswerPaid(true); Loop.Clear sets it back.
using System;

public static class PaymentSdk
{
    static bool paid;

    public static bool Initialized { get; private set; }
    public static void Init() { Initialized = true; }

    /// <summary>Answers at once: 0 paid, 1 not paid.</summary>
    public static void Purchase(int index, Action<int> onResult)
    {
        if (onResult != null) onResult(paid ? 0 : 1);
    }

    public static void AnswerPaid(bool value) { paid = value; }
}
