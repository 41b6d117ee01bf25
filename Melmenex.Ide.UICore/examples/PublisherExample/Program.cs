using System;
using Melmenex.Ide.UICore.Messages;

namespace PublisherExample
{
    /// <summary>
    /// A publisher with two subscribers: both receive the first message, one unsubscribes, the
    /// other receives the second, then the transmission ends.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var publisher = new Publisher<string>();
            IDisposable editor = publisher.Subscribe(new Subscriber<string>("Editor"));
            publisher.Subscribe(new Subscriber<string>("Watch"));

            publisher.Publish("Motor.Speed = 1500");
            editor.Dispose();
            publisher.Publish("Motor.Speed = 1800");
            publisher.EndTransmission();
        }
    }
}
