/*
 * These extension methods serialize the app's session data over Mirror: nested lists, question and
 * confidence responses, users, question settings, questions and whole session settings. Larger
 * types are built from smaller ones: a session writes its questions, each question writes its
 * settings, then its responses (each carrying a full User), then its round rankings. The stream
 * holds no field names, so every Read method must consume fields in exactly the order and types
 * its Write partner produced. Enums travel as their names and are parsed back, so both ends need
 * matching enum member names.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using Tamarin;

namespace ExtensionMethods {
    public static class CustomReadWriteFunctions {

        #region lists of strings
        //(necessary because jagged arrays aren't serializable in Unity
        public static void WriteNestedListOfStrings(this NetworkWriter writer, List<List<string>> nestedList) {
            // The outer count comes first so the reader knows how many inner lists follow. An
            // empty inner list still takes a slot. A null outer list throws on Count before
            // anything is written.
            writer.WriteInt(nestedList.Count);
            foreach (List<string> thing in nestedList) {
                // Each inner list goes through Mirror's generic list writer, which carries its own
                // length, so inner lists may differ in size.
                writer.WriteList<string>(thing);
            }
        }

        public static List<List<string>> ReadNestedListOfStrings(this NetworkReader reader) {
            // For example, the outer count 2 followed by the inner lists ["a","b"] and [] rebuilds
            // [["a","b"],[]].
            int count = reader.ReadInt();
            List<List<string>> toReturn = new List<List<string>>();
            for (int i = 0; i < count; i++) {
                toReturn.Add(reader.ReadList<string>());
            }
            return toReturn;
        }
        #endregion

        #region lists of ints
        //(necessary because jagged arrays aren't serializable in Unity
        public static void WriteNestedListOfInts(this NetworkWriter writer, List<List<int>> nestedList) {
            // This uses the same count-prefixed layout as the string version, with int elements
            // instead.
            writer.WriteInt(nestedList.Count);
            foreach (List<int> thing in nestedList) {
                writer.WriteList<int>(thing);
            }
        }

        public static List<List<int>> ReadNestedListOfInts(this NetworkReader reader) {
            int count = reader.ReadInt();
            List<List<int>> toReturn = new List<List<int>>();
            for (int i = 0; i < count; i++) {
                // The reader must call ReadList<int> here. Reading strings from int data would
                // desync the rest of the message.
                toReturn.Add(reader.ReadList<int>());
            }
            return toReturn;
        }
        #endregion

        #region list of strings
        public static void WriteListOfStrings(this NetworkWriter writer, List<string> list) {
            // This thin wrapper gives User serialization a named call. It produces the same bytes
            // as WriteList<string>.
            writer.WriteList<string>(list);
        }

        public static List<string> ReadListOfStrings(this NetworkReader reader) {
            return reader.ReadList<string>();
        }
        #endregion

        #region list of ranking responses
        public static void WriteListOfQuestionResponses(this NetworkWriter writer, List<QuestionResponse> responseList) {

            // The count prefix lets ReadListOfQuestionResponses loop the right number of times.
            // Every element then goes through WriteQuestionResponse.
            writer.WriteInt(responseList.Count);
            foreach (QuestionResponse r in responseList) {
                writer.WriteQuestionResponse(r);
            }
        }

        public static List<QuestionResponse> ReadListOfQuestionResponses(this NetworkReader reader) {
            int count = reader.ReadInt();
            List<QuestionResponse> toReturn = new List<QuestionResponse>();
            for (int i = 0; i < count; i++) {
                toReturn.Add(reader.ReadQuestionResponse());
            }
            return toReturn;
        }

        public static void WriteQuestionResponse(this NetworkWriter writer, QuestionResponse r) {
            // The field order here defines the wire layout that ReadQuestionResponse must follow.
            writer.WriteInt(r.page);
            // The user is written inline, so each response's bytes include a whole User block,
            // logs included.
            writer.WriteUser(r.user);
            writer.WriteList<string>(r.finalList);
            writer.WriteList<string>(r.initialList);
            writer.WriteList<string>(r.previousRoundList);
            writer.WriteList<string>(r.itemsMoved);
            writer.WriteInt(r.totalMovesAllotted);
            // The timestamp is written as a long, so the reader must use ReadLong. A narrower read
            // would shift every later field.
            writer.WriteLong(r.timeReceivedByServer);
        }

        public static QuestionResponse ReadQuestionResponse(this NetworkReader reader) {
            // C# evaluates object initializer members in textual order, so these reads happen in
            // the same order as the writes above.
            return new QuestionResponse() {
                page = reader.ReadInt(),
                user = reader.ReadUser(),
                finalList = reader.ReadList<string>(),
                initialList = reader.ReadList<string>(),
                previousRoundList = reader.ReadList<string>(),
                itemsMoved = reader.ReadList<string>(),
                totalMovesAllotted = reader.ReadInt(),
                timeReceivedByServer = reader.ReadLong(),
            };
        }

        #endregion

        #region conviction responses
        public static void WriteConfidenceResponse(this NetworkWriter writer, ConfidenceResponse r) {
            // A confidence response is laid out as page, user, then a float list of responses.
            writer.WriteInt(r.page);
            writer.WriteUser(r.user);
            writer.WriteList<float>(r.responses);
        }

        public static ConfidenceResponse ReadConfidenceResponse(this NetworkReader reader) {
            
            // These reads follow WriteConfidenceResponse's order, relying on left-to-right
            // initializer evaluation.
            return new ConfidenceResponse() {
                page = reader.ReadInt(),
                user = reader.ReadUser(),
                responses = reader.ReadList<float>()
            };
        }
        #endregion

        #region user
        public static void WriteUser(this NetworkWriter writer, User user) {
            // The user layout is username, loginTime as a long, uniqueID, urlParams, ipAddress,
            // then logs. ReadUser depends on that exact sequence.
            writer.WriteString(user.username);
            writer.WriteLong(user.loginTime);
            writer.WriteString(user.uniqueID);
            writer.WriteString(user.urlParams);
            writer.WriteString(user.ipAddress);
            writer.WriteListOfStrings(user.logs);
        }

        public static User ReadUser(this NetworkReader reader) {
            
            // This block is read back inside every response and confidence response that embeds a
            // user.
            return new User() {
                username = reader.ReadString(),
                loginTime = reader.ReadLong(),
                uniqueID = reader.ReadString(),
                urlParams = reader.ReadString(),
                ipAddress = reader.ReadString(),
                logs = reader.ReadListOfStrings(),
            };
        }
        #endregion

        #region list of ranking settings
        public static void WriteListQuestionSettings(this NetworkWriter writer, List<QuestionSettings> settingsList) {

            // This uses the same count-then-elements pattern as the response list.
            writer.WriteInt(settingsList.Count);
            foreach (QuestionSettings s in settingsList) {
                writer.WriteQuestionSettings(s);
            }
        }

        public static List<QuestionSettings> ReadListQuestionSettings(this NetworkReader reader) {
            int count = reader.ReadInt();
            List<QuestionSettings> toReturn = new List<QuestionSettings>();
            for (int i = 0; i < count; i++) {
                toReturn.Add(reader.ReadQuestionSettings());
            }
            return toReturn;
        }

        public static void WriteQuestionSettings(this NetworkWriter writer, QuestionSettings s) {
            writer.WriteString(s.text);
            writer.WriteInt(s.rounds);
            writer.WriteList<string>(s.objects);
            writer.WriteBool(s.showPoints);
            writer.WriteInt(s.timeLimit);
            // The enum is sent as its member name. Renaming a RankingType member on one side makes
            // Enum.Parse throw an ArgumentException on the other.
            writer.WriteString(s.rankingType.ToString());
            writer.WriteString(s.iFrameURL);
        }

        public static QuestionSettings ReadQuestionSettings(this NetworkReader reader) {
            // The reads match WriteQuestionSettings field for field, including the string form of
            // rankingType.
            return new QuestionSettings() {
                text = reader.ReadString(),
                rounds = reader.ReadInt(),
                objects = reader.ReadList<string>(),
                showPoints = reader.ReadBool(),
                timeLimit = reader.ReadInt(),
                rankingType = (RankingType)System.Enum.Parse(typeof(RankingType),reader.ReadString()),
                iFrameURL = reader.ReadString(),
            };
        }

        #endregion


        public static void WriteQuestion(this NetworkWriter writer, Question q) {
            // A question is written as settings, then responses, then the nested round rankings.
            // ReadQuestion reads the same three parts in the same order.
            writer.WriteQuestionSettings(q.settings);
            writer.WriteListOfQuestionResponses(q.responses);
            writer.WriteNestedListOfStrings(q.roundRankings);
        }

        public static Question ReadQuestion(this NetworkReader reader) {

            // Question is a ScriptableObject, so it is created through Unity's CreateInstance
            // rather than a constructor. Its fields are then filled one read at a time.
            Question toReturn = ScriptableObject.CreateInstance<Question>();
            toReturn.settings = reader.ReadQuestionSettings();
            toReturn.responses = reader.ReadListOfQuestionResponses();
            toReturn.roundRankings = reader.ReadNestedListOfStrings();
            return toReturn;
        }

        public static void WriteSessionSettings(this NetworkWriter writer, SessionSettings s) {
            // Mirror's generic list writer looks up the registered writer for Question, so each
            // element goes through WriteQuestion.
            writer.WriteList<Question>(s.questions);
            writer.WriteBool(s.asnychronous);
            writer.WriteInt(s.responsesPerRound);
            // Both enums in this method, followUpQuestion and aggregationMechanism, travel as
            // names, like rankingType.
            writer.WriteString(s.followUpQuestion.ToString());
            writer.WriteString(s.followUpText);
            writer.WriteInt(s.hyperswarmSize);
            writer.WriteInt(s.bootstrappingSamples);
            writer.WriteFloat(s.clipping);
            writer.WriteString(s.aggregationMechanism.ToString());
            writer.WriteBool(s.feedback);
            writer.WriteBool(s.convictionV2);
            writer.WriteBool(s.challenge);
            writer.WriteBool(s.outlierClipping);
            writer.WriteBool(s.captureIP);
        }

        public static SessionSettings ReadSessionSettings(this NetworkReader reader) {
            // The read order matches WriteSessionSettings exactly. Enum.Parse throws if either
            // enum name sent is unknown to the receiver.
            return new SessionSettings() {
                questions = reader.ReadList<Question>(),
                asnychronous = reader.ReadBool(),
                responsesPerRound = reader.ReadInt(),
                followUpQuestion = (FollowUpQuestionType)Enum.Parse(typeof(FollowUpQuestionType), reader.ReadString()),
                followUpText = reader.ReadString(),
                hyperswarmSize = reader.ReadInt(),
                bootstrappingSamples = reader.ReadInt(),
                clipping = reader.ReadFloat(),
                aggregationMechanism = (AggregationMechanism)Enum.Parse(typeof(AggregationMechanism),reader.ReadString()),
                feedback = reader.ReadBool(),
                convictionV2 = reader.ReadBool(),
                challenge = reader.ReadBool(),
                outlierClipping = reader.ReadBool(),
                captureIP = reader.ReadBool(),
            };
        }


    }
}
