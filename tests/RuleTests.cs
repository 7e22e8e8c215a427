/*
 * Unit tests on the encoder classes without a window. Each builds an encoder, gives it a
 * ConsoleForm logger, reads a named profile and sets its fields; the private argument builders are
 * then called through reflection and their exact strings compared.
 */
using Xunit;

namespace Mencoder_GUI.Tests
{
	public class RuleTests
	{
		static T Configured<T>(string profile) where T : CEncode, new()
		{
			T encoder = new T();
			encoder.setLogger(new ConsoleForm());
			encoder.read_config(profile);
			// Every test starts from aspect 4/3, one pass, video 1200 and audio 160.
			encoder.aspect = "4/3";
			encoder.passes = 1;
			encoder.v_bitrate = 1200;
			encoder.a_bitrate = 160;
			return encoder;
		}

		static string Video(CEncode encoder, int pass)
		{
			return (string)Media.Call(encoder, "get_video_args", pass);
		}

		static string Audio(CEncode encoder)
		{
			return (string)Media.Call(encoder, "get_audio_args");
		}

		[Fact]
		public void VerifyInputsNamesEachMissingSetting()
		{
			// verify_inputs joins one message per missing setting, each followed by a blank line,
			// in this order.
			string all = "Define Audio Bitrate!\n\nDefine Video Bitrate!\n\nDefine number of passes!\n\nDefine current pass!\n\nDefine INPUT path!\n\nDefine OUTPUT path!\n\nDefine picture aspect!\n\n";
			Assert.Equal(all, new fileEncoder().verify_inputs());
			Assert.Equal(all.Replace("Define INPUT path!\n\n", ""), new dirEncoder().verify_inputs());
			DVDencoder dvd = new DVDencoder();
			dvd.encoding_type = MainForm.ENCODE_DVD;
			dvd.input_path = Media.Dir;
			// With an input path set, the DVD encoder drops the INPUT message and adds a chapter
			// message at the end.
			Assert.Equal(all.Replace("Define INPUT path!\n\n", "") + "Define DVD chapter!\n\n", dvd.verify_inputs());
			Assert.Equal(1, dvd.language);
		}

		[Fact]
		public void VideoArgumentsFollowBitratePassesScaleAndCrop()
		{
			fileEncoder encoder = Configured<fileEncoder>("normal");
			Assert.Equal(" -ovc lavc -lavcopts vcodec=mpeg4:vbitrate=1200:aspect=4/3", Video(encoder, 1));
			encoder.passes = 2;
			encoder.scale = "640:480";
			encoder.cropdetect = "-vf crop=720:432:0:72";
			// The pass number is appended as vpass; scale and crop each become their own -vf
			// option, with double spaces between the parts.
			Assert.Equal(" -ovc lavc -lavcopts vcodec=mpeg4:vbitrate=1200:aspect=4/3:vpass=2  -vf scale=640:480  -vf crop=720:432:0:72 ", Video(encoder, 2));
			// A pass number beyond the number of passes still gives vpass=1.
			Assert.Contains(":vpass=1 ", Video(encoder, 7));
			encoder.scale = ":";
			encoder.cropdetect = "crop=720";
			// A scale of only ":" and a crop value without the "-vf " prefix both add no -vf.
			Assert.DoesNotContain("-vf", Video(encoder, 1));
			encoder.v_bitrate = MainForm.COPY_BIT_RATE_VALUE;
			Assert.Equal(" -ovc copy ", Video(encoder, 1));
			encoder.a_bitrate = MainForm.COPY_BIT_RATE_VALUE;
			encoder.reindex_avi = true;
			// With audio also copied and reindex_avi set, -idx follows the copy option.
			Assert.Equal(" -ovc copy  -idx ", Video(encoder, 1));
			fileEncoder fixedRate = Configured<fileEncoder>("high");
			// The high profile's fixed 2000 replaces the 1200 set by Configured.
			Assert.Equal(" -ovc lavc -lavcopts vcodec=mpeg4:vbitrate=2000:aspect=4/3", Video(fixedRate, 1));
		}

		[Fact]
		public void AudioArgumentsForBitrateCopyAndNone()
		{
			fileEncoder encoder = Configured<fileEncoder>("normal");
			Assert.Equal("-oac mp3lame -lameopts cbr:br=160 ", Audio(encoder));
			encoder.a_bitrate = MainForm.NONE_RATE_VALUE;
			// NONE_RATE_VALUE drops the audio entirely.
			Assert.Equal(" -nosound", Audio(encoder));
			DVDencoder dvd = Configured<DVDencoder>("normal");
			dvd.encoding_type = MainForm.ENCODE_DVD;
			dvd.language = 128;
			dvd.a_bitrate = MainForm.COPY_BIT_RATE_VALUE;
			// In DVD mode the chosen language becomes -aid and comes before the audio codec.
			Assert.Equal(" -aid 128 -oac copy ", Audio(dvd));
		}
	}
}
