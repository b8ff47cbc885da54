namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Player Events client.  Use this client to submit events/counters
    /// associated with the currently signed in player.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetch all of the player events from the the source specified.
        /// </summary>
        /// @param source The source of where to load achievements from, the
        /// cache or network.
        /// <param name="callback">Callback once the asynchronous operation
        /// completes. Can be null.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetch the event specified by the source specified.
        /// </summary>
        /// @param source The source of where to load achievements from, the
        /// cache or network.
        /// <param name="eventId">The identifier of the event to load. </param>
        /// <param name="callback">Callback once the asynchronous operation is
        /// complete.   Can be null.</param>
        void FetchEvent(DataSource source,
        string eventId,
        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Signal an an event has occurred.  This will increments the number of
        /// events by the amount specified, once committed to server.
        /// </summary>
        /// <param name="eventId">The identifier of the event to increment.</param>
        /// <param name="stepsToIncrement">
        /// The amount to increment the event.
        /// </param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }

}
