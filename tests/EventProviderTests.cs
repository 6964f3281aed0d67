/*
 * Checks the event providers that EventsOf builds on a ControlStandIn, reading the control's
 * AdvisedCount and ConnectionPointRequests to see what each add, remove and Dispose did. Handlers
 * are added, events are raised through Raise, and the list or counter each handler updates shows
 * which sinks were advised at that moment. The tests expect one sink per add and one removed per
 * remove. They also expect a new connection point request on the first add after every sink is
 * gone, and errors for a wrong event interface or a container that is not a connection point
 * container.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace XUPLOADLib.Tests
{
    // Each test ends with its handlers removed or its provider disposed: under Mono a provider
    // still connected when it is finalized at process end aborts the runtime.
    public class EventProviderTests
    {
        [Fact]
        public void UploadHandlerReceivesEventsUntilRemovedAndReconnectsOnTheNextAdd()
        {
            var control = new ControlStandIn(typeof(_IUploadCtlEvents));
            var upload = ControlStandIn.EventsOf<_IUploadCtlEvents_Event>(control);
            var received = new List<string>();
            _IUploadCtlEvents_ErrorEventHandler handler = (code, text) => received.Add(code + " " + text);

            upload.add_Error(handler);
            control.Raise<_IUploadCtlEvents>(sink => sink.Error(404, "not found"));
            upload.remove_Error(handler);
            // The 500 error is raised after the remove, so with no sink advised it must not reach
            // received.
            control.Raise<_IUploadCtlEvents>(sink => sink.Error(500, "after remove"));

            Assert.Equal(new[] { "404 not found" }, received);
            Assert.Equal(0, control.AdvisedCount);
            Assert.Equal(1, control.ConnectionPointRequests);

            upload.add_Error(handler);
            control.Raise<_IUploadCtlEvents>(sink => sink.Error(1, "again"));
            upload.remove_Error(handler);

            Assert.Equal(2, control.ConnectionPointRequests);
            Assert.Equal(new[] { "404 not found", "1 again" }, received);
        }

        [Fact]
        public void DownloadErrorHandlerReceivesTheThreeStringsInOrder()
        {
            var control = new ControlStandIn(typeof(_IDownloadCtlEvents));
            var download = ControlStandIn.EventsOf<_IDownloadCtlEvents_Event>(control);
            var received = new List<string>();
            _IDownloadCtlEvents_ErrorEventHandler handler = (a, b, c) => received.AddRange(new[] { a, b, c });

            download.add_Error(handler);
            control.Raise<_IDownloadCtlEvents>(sink => sink.Error("first", "second", "third"));
            download.remove_Error(handler);
            control.Raise<_IDownloadCtlEvents>(sink => sink.Error("after", "remove", "!"));

            Assert.Equal(new[] { "first", "second", "third" }, received);
            Assert.Equal(0, control.AdvisedCount);
        }

        [Fact]
        public void DisposeUnadvisesEverySinkAndReleasesTheConnectionPoint()
        {
            var control = new ControlStandIn(typeof(_IUploadCtlEvents));
            var upload = ControlStandIn.EventsOf<_IUploadCtlEvents_Event>(control);
            int events = 0;
            upload.add_UploadStart(() => events++);
            upload.add_UploadFinish(() => events++);
            // Two adds for different events give two sinks on the same connection point.
            Assert.Equal(2, control.AdvisedCount);

            ((IDisposable)upload).Dispose();
            // Raised after Dispose to show that no sink remains; events therefore stays 0.
            control.Raise<_IUploadCtlEvents>(sink => sink.UploadStart());
            Assert.Equal(0, control.AdvisedCount);
            Assert.Equal(0, events);

            // The fields were cleared: the next add asks for the connection point again.
            upload.add_UploadStart(() => events++);
            // One request came from the first add before Dispose, and this add makes a second,
            // giving 2.
            Assert.Equal(2, control.ConnectionPointRequests);
            ((IDisposable)upload).Dispose();
            ((IDisposable)upload).Dispose();
            // The second Dispose has nothing left to unadvise and must not throw.
            Assert.Equal(0, control.AdvisedCount);

            var downloadControl = new ControlStandIn(typeof(_IDownloadCtlEvents));
            var download = ControlStandIn.EventsOf<_IDownloadCtlEvents_Event>(downloadControl);
            download.add_Done(() => events++);
            download.add_Stop(() => events++);
            ((IDisposable)download).Dispose();
            Assert.Equal(0, downloadControl.AdvisedCount);
        }

        [Fact]
        public void RemoveTakesOneSinkPerCallAndIgnoresHandlersNeverAdded()
        {
            var control = new ControlStandIn(typeof(_IUploadCtlEvents));
            var upload = ControlStandIn.EventsOf<_IUploadCtlEvents_Event>(control);
            int files = 0;
            _IUploadCtlEvents_UploadFileEventHandler handler = name => files++;
            _IUploadCtlEvents_UploadFileEventHandler other = name => { };

            // Removing a handler before any add, or a handler that was never added, leaves the
            // advised sinks unchanged.
            upload.remove_UploadFile(handler);
            upload.add_UploadFile(handler);
            upload.add_UploadFile(handler);
            upload.remove_UploadFile(other);
            upload.remove_UploadStart(() => { });
            control.Raise<_IUploadCtlEvents>(sink => sink.UploadFile("a.txt"));
            Assert.Equal(2, files);

            upload.remove_UploadFile(handler);
            Assert.Equal(1, control.AdvisedCount);
            upload.remove_UploadFile(handler);
            Assert.Equal(0, control.AdvisedCount);

            var downloadControl = new ControlStandIn(typeof(_IDownloadCtlEvents));
            var download = ControlStandIn.EventsOf<_IDownloadCtlEvents_Event>(downloadControl);
            _IDownloadCtlEvents_DoneEventHandler done = () => files++;
            download.remove_Done(done);
            download.add_Done(done);
            download.add_Done(done);
            download.remove_Stop(() => { });
            downloadControl.Raise<_IDownloadCtlEvents>(sink => sink.Done());
            // files was already 2, and each of the two Done sinks adds one, giving 4.
            Assert.Equal(4, files);

            download.remove_Done(done);
            Assert.Equal(1, downloadControl.AdvisedCount);
            download.remove_Done(done);
            Assert.Equal(0, downloadControl.AdvisedCount);
        }

        [Fact]
        public void AddFailsWhenTheControlHasNoSuchConnectionPoint()
        {
            var control = new ControlStandIn(typeof(_IDownloadCtlEvents));
            var upload = ControlStandIn.EventsOf<_IUploadCtlEvents_Event>(control);

            // The download control rejects the upload interface's GUID in FindConnectionPoint, so
            // the COMException carries CONNECT_E_NOCONNECTION and no sink is advised.
            var error = Assert.Throws<COMException>(() => upload.add_UploadStart(() => { }));
            Assert.Equal(unchecked((int)0x80040200), error.ErrorCode);
            Assert.Equal(0, control.AdvisedCount);
        }

        [Fact]
        public void ProviderNeedsAConnectionPointContainer()
        {
            // Activator.CreateInstance wraps an exception from the provider's constructor in
            // TargetInvocationException; a plain object is expected to fail the cast to a
            // connection point container.
            var error = Assert.Throws<TargetInvocationException>(() => ControlStandIn.EventsOf<_IDownloadCtlEvents_Event>(new object()));
            Assert.IsType<InvalidCastException>(error.InnerException);
        }
    }
}
