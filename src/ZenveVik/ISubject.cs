using System;


namespace ZenveVik
{
    /// <summary>
    /// A Subject is a kind of information proccess.
    /// It receives a type of data.
    /// </summary>
    public interface ISubject
    {
        /// <summary>
        /// Returns the type of message the subject sends to observers.
        /// </summary>
        System.Type GetMessageType();
    }

    /// <summary>
    /// A Subject is a kind of information proccess.
    /// It receives a type of <typeparamref name="T"/> and send it to observers.
    /// </summary>
    public interface ISubject<T> : ISubject
    {
        /// <summary>
        /// Subscribe a new observer to this subject.
        /// </summary>
        void AddListener(System.Action<T> listener, out IDisposable unsubscriber);
    }
}
