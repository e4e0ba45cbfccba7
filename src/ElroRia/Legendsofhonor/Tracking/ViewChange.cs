using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
namespace Elroria.Legendsofhonor.Tracking {
  #if !SILVERLIGHT
  [Serializable]
  #endif
  public class ViewChange : TAbstractBase, TBase {
    public ViewChange() {
      this.EventId = 114;
    }

    public ViewChange(int eventId, int gameId, int zoneId, int playerId, int timestamp, string game_map_name, string game_view_name, int loadingtime) : this() {
      this.EventId = eventId;
      this.GameId = gameId;
      this.ZoneId = zoneId;
      this.PlayerId = playerId;
      this.Timestamp = timestamp;
      this.Game_map_name = game_map_name;
      this.Game_view_name = game_view_name;
      this.Loadingtime = loadingtime;
    }

    public int EventId { get; set; }

    public int GameId { get; set; }

    public int ZoneId { get; set; }

    public int PlayerId { get; set; }

    public int Timestamp { get; set; }

    public string Game_map_name { get; set; }

    public string Game_view_name { get; set; }

    public int Loadingtime { get; set; }

    public void Read (TProtocol iprot)
    {
      bool isset_eventId = false;
      bool isset_gameId = false;
      bool isset_zoneId = false;
      bool isset_playerId = false;
      bool isset_timestamp = false;
      bool isset_game_map_name = false;
      bool isset_game_view_name = false;
      bool isset_loadingtime = false;
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              EventId = iprot.ReadI32();
              isset_eventId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              GameId = iprot.ReadI32();
              isset_gameId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              ZoneId = iprot.ReadI32();
              isset_zoneId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              PlayerId = iprot.ReadI32();
              isset_playerId = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Timestamp = iprot.ReadI32();
              isset_timestamp = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              Game_map_name = iprot.ReadString();
              isset_game_map_name = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              Game_view_name = iprot.ReadString();
              isset_game_view_name = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              Loadingtime = iprot.ReadI32();
              isset_loadingtime = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      if (!isset_eventId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_gameId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_zoneId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_playerId)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_timestamp)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_game_map_name)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_game_view_name)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_loadingtime)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ViewChange");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "eventId";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(EventId);
      oprot.WriteFieldEnd();
      field.Name = "gameId";
      field.Type = TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(GameId);
      oprot.WriteFieldEnd();
      field.Name = "zoneId";
      field.Type = TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(ZoneId);
      oprot.WriteFieldEnd();
      field.Name = "playerId";
      field.Type = TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(PlayerId);
      oprot.WriteFieldEnd();
      field.Name = "timestamp";
      field.Type = TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Timestamp);
      oprot.WriteFieldEnd();
      field.Name = "game_map_name";
      field.Type = TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Game_map_name);
      oprot.WriteFieldEnd();
      field.Name = "game_view_name";
      field.Type = TType.String;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Game_view_name);
      oprot.WriteFieldEnd();
      field.Name = "loadingtime";
      field.Type = TType.I32;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Loadingtime);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ViewChange(");
      __sb.Append(", EventId: ");
      __sb.Append(EventId);
      __sb.Append(", GameId: ");
      __sb.Append(GameId);
      __sb.Append(", ZoneId: ");
      __sb.Append(ZoneId);
      __sb.Append(", PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(", Timestamp: ");
      __sb.Append(Timestamp);
      __sb.Append(", Game_map_name: ");
      __sb.Append(Game_map_name);
      __sb.Append(", Game_view_name: ");
      __sb.Append(Game_view_name);
      __sb.Append(", Loadingtime: ");
      __sb.Append(Loadingtime);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
