{"update":true,"version":1.0,"title":"Version 1.0","content":"You have the newest version.","url":"https://example.com/game/download"}
