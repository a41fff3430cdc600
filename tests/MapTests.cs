/*
 * xUnit tests drive the message-access commands through StandIn, with a fresh started SDK for each
 * test. Connect reserves and connects MAP, and GoTo walks folders one CHILD step at a time. Text
 * reads results from the last recorded event after checking that the event came from MAP with the
 * expected code. Listing lines read "handle state subject", each ending in a newline.
 */
using System;
using System.Linq;
using iBTProfile;
using Xunit;

namespace iBTProfile.Tests
{
    /// <summary>
    /// Message access through iBtAudioSdk and the stand-in, read out of the events that the
    /// callback copies out.
    /// </summary>
    public sealed class MapTests : IDisposable
    {
        private readonly StandIn s = new StandIn();

        public MapTests()
        {
            s.Start();
        }

        public void Dispose()
        {
            s.Dispose();
        }

        private void Connect()
        {
            // The reservation's result is not checked; if it failed, the connect assert would see
            // IBT_SDK_ERR_PRF_NOT_RESERVED.
            s.Sdk.iBTProfileReserveProfile(StandIn.Phone, EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapConnect());
        }

        private void GoTo(params string[] path)
        {
            // Steps start from the current folder, so GoTo("telecom", "msg", "inbox") from the
            // root takes three CHILD steps.
            foreach (string folder in path)
            {
                Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.CHILD, folder));
            }
        }

        /// <summary>
        /// The text of the last event, which must come from the command given.
        /// </summary>
        private string Text(EiBtSdkMapEventCode code)
        {
            SdkEvent last = s.Events.Last();
            Assert.Equal(EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER, last.Data.prfEvt.prfInstId);
            Assert.Equal((int)code, (int)last.Data.prfEvt.evtCode);
            // The text is null when the event carried no MAP string, as with the connect event.
            return last.Text;
        }

        private string Listing()
        {
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapGetMessagesList());
            return Text(EiBtSdkMapEventCode.MAP_MCE_GET_MESSAGE_LIST);
        }

        [Fact]
        public void ConnectNeedsTheReservationAndCommandsNeedTheConnection()
        {
            // Without a reservation, connect is refused; without a connection, update inbox is
            // refused.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_NOT_RESERVED, s.Sdk.iBTProfileMapConnect());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_DEV_NOT_RDY, s.Sdk.iBTProfileMapUpdateInbox());

            Connect();

            Assert.Equal(StandIn.Phone, s.Events.Last().Data.prfEvt.devUid);
            Assert.Null(Text(EiBtSdkMapEventCode.MAP_MCE_CONNECT));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapUpdateInbox());
            // Update inbox and abort are checked only by their event codes.
            Text(EiBtSdkMapEventCode.MAP_MCE_UPDATE_INBOX);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapAbort());
            Text(EiBtSdkMapEventCode.MAP_MCE_ABORT);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapDisconnect());
            // After disconnecting, listing is refused until the next connect.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_DEV_NOT_RDY, s.Sdk.iBTProfileMapGetMessagesList());
            s.Sdk.iBTProfileMapConnect();
            // Releasing the reservation also drops the connection.
            s.Sdk.iBTProfileReleaseProfile(StandIn.Phone, EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_DEV_NOT_RDY, s.Sdk.iBTProfileMapAbort());
        }

        [Fact]
        public void SetFolderWalksTheFolderTree()
        {
            Connect();
            // At the root there is no parent and msg is not a child. A NULL flag is refused even
            // with a valid name.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.PARENT, ""));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.CHILD, "msg"));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.NULL, "telecom"));

            s.Sdk.iBTProfileMapGetFolderListing();
            Assert.Equal("telecom\n", Text(EiBtSdkMapEventCode.MAP_MCE_GET_FOLDER_LISTING));
            GoTo("telecom", "msg");
            s.Sdk.iBTProfileMapGetFolderListing();
            // Each listing line is a folder name ending in a newline; the msg folder holds four
            // folders.
            Assert.Equal("inbox\noutbox\nsent\ndeleted\n", Text(EiBtSdkMapEventCode.MAP_MCE_GET_FOLDER_LISTING));
            GoTo("inbox");
            // PARENT from inbox returns to msg, where telecom is not a child. ROOT then returns to
            // the top from any depth.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.PARENT, ""));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.CHILD, "telecom"));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.ROOT, ""));
            s.Sdk.iBTProfileMapGetFolderListing();
            Assert.Equal("telecom\n", Text(EiBtSdkMapEventCode.MAP_MCE_GET_FOLDER_LISTING));
        }

        [Fact]
        public void GettingAMessageGivesItsTextAndMarksItRead()
        {
            Connect();
            GoTo("telecom", "msg", "inbox");
            // The data file's inbox starts with one unread and one read message.
            Assert.Equal("20000100001 unread Running late\n20000100002 read Parcel delivered\n", Listing());

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapGetMessage("20000100001", 0, 1));

            // The message text comes back as its subject, and getting it turns unread into read in
            // the next listing.
            Assert.Equal("Running late", Text(EiBtSdkMapEventCode.MAP_MCE_GET_MESSAGE));
            Assert.Equal("20000100001 read Running late\n20000100002 read Parcel delivered\n", Listing());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapGetMessage("20000100009", 0, 1));
        }

        [Fact]
        public void StatusAndDeleteFileTheMessages()
        {
            Connect();
            GoTo("telecom", "msg", "inbox");

            // Status 0,0 marks 20000100002 unread, and 1,1 takes 20000100001 out of the inbox; a
            // first value of 2 is refused.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSetMessageStatus("20000100002", 0, 0));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSetMessageStatus("20000100001", 1, 1));
            Assert.Equal("20000100002 unread Parcel delivered\n", Listing());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapSetMessageStatus("20000100002", 2, 1));
            // Deleting from the inbox empties it, and both messages then appear in deleted as
            // unread.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapDeleteMessage("20000100002"));
            Text(EiBtSdkMapEventCode.MAP_MCE_DELETE_MESSAGE);
            Assert.Equal("", Listing());
            s.Sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.PARENT, "");
            GoTo("deleted");
            Assert.Equal("20000100001 unread Running late\n20000100002 unread Parcel delivered\n", Listing());
            // Deleting inside deleted removes the message for good, so a second delete gets
            // IBT_SDK_ERR_BAD_PARM.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapDeleteMessage("20000100002"));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileMapDeleteMessage("20000100002"));
            // Status 1,0 takes 20000100001 out of deleted, which leaves that folder empty.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSetMessageStatus("20000100001", 1, 0));
            Assert.Equal("", Listing());
        }

        [Fact]
        public void SentMessageIsKeptInSentUnderTheHandleOfItsEvent()
        {
            Connect();

            // The second argument is the text's length, 9 characters.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileMapSendMessage("On my way", 9));

            // The push event's text is the new handle. It follows the data file's two handles, and
            // the sent folder lists the message as read.
            string handle = Text(EiBtSdkMapEventCode.MAP_MCE_PUSH_MESSAGE);
            GoTo("telecom", "msg", "sent");
            Assert.Equal(handle + " read On my way\n", Listing());
            Assert.Equal("20000100003", handle);
        }
    }
}
