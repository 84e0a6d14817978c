# For the map jobs (README, "World map and stage ready"): after a first start has signed the player up, the stand-in's player file records
# stage 1 cleared (2 stars), stage 2 open, some gold and rubies; a second player (a friend) has a
# better score on stage 1, which 10011 lists. Usage: python3 jobs/map-player.py <GAME_SERVER_DATA>
# [key=value ...] (JSON values that replace the player's, e.g. heart=0 mapMax=15).
# The game sends its own purse (hearts, gold, items) with the login, and the server keeps it; so the game's
# saved purse (fUserInfoGlobal.dat in /data/data/<GAME_DATA_PATH's part after data/>, src/CPathManger.cs)
# is removed, and the next login, with none to send, takes the server's as after a reinstall.
import glob, json, os, re, sys
folder = os.path.join(sys.argv[1], "players")
f = sorted(glob.glob(os.path.join(folder, "*.json")))[0]
p = json.load(open(f))
p["stages"] = {"1": {"score": 1200, "star": 2, "clearCount": 1}}
p["mapMax"] = 2
p["mapCurrent"] = 2
p["gold"] = 1000
p["ruby"] = 30
for arg in sys.argv[2:]:
	key, value = arg.split("=", 1)
	p[key] = json.loads(value)
json.dump(p, open(f, "w"), indent=2)
friend = dict(p, uid="9001", pid="friend-9001", nick="Friend", connectAuth="friend", stages={"1": {"score": 3400, "star": 3, "clearCount": 2}})
json.dump(friend, open(os.path.join(folder, "9001.json"), "w"), indent=2)
parts = re.split("data/", os.environ.get("GAME_DATA_PATH", "SaveData/"))
purse = os.path.join("/data/data", parts[1] if len(parts) > 1 else "com.fenreto.block", "fUserInfoGlobal.dat")
if os.path.exists(purse):
	os.remove(purse)
