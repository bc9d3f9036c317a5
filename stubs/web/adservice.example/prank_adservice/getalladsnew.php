{"data":[
{"app_name":"Word Garden","package_name":"com.example.wordgarden","app_icon":"http://adservice.example/prank_adservice/a.png"},
{"app_name":"Block Tower","package_name":"com.example.blocktower","app_icon":"http://adservice.example/prank_adservice/b.png"},
{"app_name":"Color Flow","package_name":"com.example.colorflow","app_icon":"http://adservice.example/prank_adservice/c.png"},
{"app_name":"Math Maze","package_name":"com.example.mathmaze","app_icon":"http://adservice.example/prank_adservice/a.png"},
{"app_name":"Pipe Link","package_name":"com.example.pipelink","app_icon":"http://adservice.example/prank_adservice/b.png"},
{"app_name":"Dot Rush","package_name":"com.example.dotrush","app_icon":"http://adservice.example/prank_adservice/c.png"}
]}
